/*
 * Gives the native runtime small helpers as static methods over raw pointers, reading and writing
 * objects at fixed byte offsets. The error-code helpers pair an int value with a category pointer,
 * and equality (egy, ehe) goes through the category test in egr. The narrow and wide string
 * helpers (esa, erz, emy, ene) choose between an inline buffer and a stored pointer by testing a
 * capacity field. Many release helpers read a handle and pass it on only when it is nonzero.
 * Several methods return their first argument so that calls can be chained.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void egb(QwpDocumentLibraryLoader* a)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool egd(QWPLinkBehavior* a, ScreenBehavior* sb, ViewEvent* @event) => false;

    /// <summary>
    /// Any nonzero value counts as an error, so 0 returns false and 5 returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool egq(boost.system.error_category* a, int ev) => ev != 0;

    /// <summary>
    /// The second 64-bit word of rhs picks the test. When it is zero, the two categories are equal
    /// only if they are the same object. Otherwise they are equal when their second words match,
    /// even if they are different objects.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool egr(boost.system.error_category* a, boost.system.error_category* rhs) => (ulong)((long*)rhs)[1] == 0L ? (nint)a == (nint)rhs : ((long*)a)[1] == ((long*)rhs)[1];

    internal static unsafe sbyte* egv(boost.system.detail.generic_error_category* a, int ev, sbyte* buffer, uint len) => egt(ev, buffer, len);

    /// <summary>
    /// Builds an error condition in place: the value goes in the first int and the category pointer
    /// in the second. The pointer is returned for chaining.
    /// </summary>
    internal static unsafe boost.system.error_condition* egx(boost.system.error_condition* a, int val, boost.system.error_category* cat)
    {
        *(int*)a = val;
        ((int*)a)[1] = (int)cat;
        return a;
    }

    /// <summary>
    /// Two conditions are equal when their values match and egr says their categories match. The
    /// category is read at int index 1 here, while error codes keep it at index 2 (see ehb and
    /// ehe).
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool egy(boost.system.error_condition* lhs, boost.system.error_condition* rhs) => *(int*)lhs == *(int*)rhs && egr((boost.system.error_category*)((int*)lhs)[1], (boost.system.error_category*)((int*)rhs)[1]);

    internal static unsafe int eha(boost.system.error_code* a) => *(int*)a;

    /// <summary>
    /// For an error code, the category pointer is read from int index 2 (byte offset 8), not from
    /// index 1 as in an error condition.
    /// </summary>
    internal static unsafe boost.system.error_category* ehb(boost.system.error_code* a) => (boost.system.error_category*)((int*)a)[2];

    /// <summary>
    /// Fills b from category a and value ev, using the same layout as egx (value first, category
    /// second).
    /// </summary>
    internal static unsafe boost.system.error_condition* ehd(boost.system.error_category* a, boost.system.error_condition* b, int ev)
    {
        *(int*)b = ev;
        ((int*)b)[1] = (int)a;
        return b;
    }

    /// <summary>
    /// A code matches a condition only if egr accepts its category and its value equals condition.
    /// The category test runs first, so the value comparison is skipped when the categories differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ehe(boost.system.error_category* a, boost.system.error_code* code, int condition) => egr(a, (boost.system.error_category*)((int*)code)[2]) && *(int*)code == condition;

    internal static unsafe void* ehr(boost.winapi._SECURITY_ATTRIBUTES* lpEventAttributes, int bManualReset, int bInitialState, sbyte* lpName) => CreateEventA((_SECURITY_ATTRIBUTES*)lpEventAttributes, bManualReset, bInitialState, lpName);

    /// <summary>
    /// Creates an event with no security attributes; type is passed as the manual-reset flag and
    /// state as the initial state.
    /// </summary>
    internal static unsafe void* eht(sbyte* mutex_name, boost.detail.win32.event_type type, boost.detail.win32.initial_event_state state) => CreateEventA(null, (int)type, (int)state, mutex_name);

    /// <summary>
    /// Returns heap_memory to the process heap, so it must have been allocated from that same heap.
    /// </summary>
    internal static unsafe void ehv(void* heap_memory) => HeapFree(GetProcessHeap(), 0U, heap_memory);

    /// <summary>
    /// The handle is in the second int; a zero handle means there is nothing to release, so fkd is
    /// never called with 0.
    /// </summary>
    internal static unsafe void ehy(boost.ha* a)
    {
        uint num = (uint)*(int*)((int*)a + 1);
        if (num == 0U) return;
        fkd(num);
    }

    /// <summary>
    /// Same zero check as ehy, but the nonzero handle goes to fgc instead of fkd.
    /// </summary>
    internal static unsafe void eia(boost.detail.hm* a)
    {
        uint num = (uint)*(int*)((int*)a + 1);
        if (num == 0U) return;
        fgc(num);
    }

    /// <summary>
    /// Sets both ints to zero, which is the empty state that ema and similar release helpers skip.
    /// </summary>
    internal static unsafe std.ho* eib(std.ho* a)
    {
        *(int*)a = 0;
        ((int*)a)[1] = 0;
        return a;
    }

    /// <summary>
    /// Copies the single int field from other into a.
    /// </summary>
    [SpecialName]
    internal static unsafe boost.thread_detail.default_barrier_reseter* eic(boost.thread_detail.default_barrier_reseter* a, boost.thread_detail.default_barrier_reseter* other)
    {
        *(int*)a = *(int*)other;
        return a;
    }

    /// <summary>
    /// Copies both int fields from other, so the result holds the same pair.
    /// </summary>
    [SpecialName]
    internal static unsafe boost.thread_detail.void_fct_ptr_barrier_reseter* eie(boost.thread_detail.void_fct_ptr_barrier_reseter* a, boost.thread_detail.void_fct_ptr_barrier_reseter* other)
    {
        *(int*)a = *(int*)other;
        ((int*)a)[1] = ((int*)other)[1];
        return a;
    }

    /// <summary>
    /// Works on the sub-object 80 bytes into a. ekt runs first, then hch on the same address, and
    /// this order must be kept.
    /// </summary>
    internal static unsafe void eii(std.hs* a)
    {
        std.hs* @base = (std.hs*)((IntPtr)a + 80);
        ekt(@base);
        hch((std.lq*)@base);
    }

    /// <summary>
    /// Same release pattern as ehy: read the second int, skip zero, otherwise call fkd.
    /// </summary>
    internal static unsafe void eik(boost.hx* a)
    {
        uint num = (uint)*(int*)((int*)a + 1);
        if (num == 0U) return;
        fkd(num);
    }

    internal static unsafe void eis(boost.exception_ptr* a)
    {
        uint num = (uint)*(int*)((int*)a + 1);
        if (num == 0U) return;
        fkd(num);
    }

    /// <summary>
    /// Releases the exception pointer held in the wrapper through the runtime's exception-pointer
    /// destroy routine.
    /// </summary>
    internal static unsafe void eit(boost.exception_detail.std_exception_ptr_wrapper* a) => __ExceptionPtrDestroy((void*)a);

    /// <summary>
    /// Clears the first int; ejg then reports the object as empty.
    /// </summary>
    internal static unsafe boost.function_base* ejf(boost.function_base* a)
    {
        *(int*)a = 0;
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ejg(boost.function_base* a) => *(int*)a == 0;

    /// <summary>
    /// Bit 0 of the stored word is a flag; elv masks the same bit off to get the real pointer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ejh(boost.function_base* a) => ((uint)*(int*)a & 1U) > 0U;

    internal static unsafe void ejl(boost.ij* a)
    {
        uint num = (uint)*(int*)((int*)a + 1);
        if (num == 0U) return;
        fkd(num);
    }

    /// <summary>
    /// Like eii, but the sub-object is 104 bytes in and the calls are ejz then hce.
    /// </summary>
    internal static unsafe void ejo(std.ip* a)
    {
        std.ip* @base = (std.ip*)((IntPtr)a + 104);
        ejz(@base);
        hce((std.lp*)@base);
    }

    /// <summary>
    /// Passes the shared static clf to ejp as the thread body's only work; fhy returns the same
    /// clf.
    /// </summary>
    internal static unsafe void UpdaterThreadStart() => ejp(clf);

    /// <summary>
    /// Puts one wide character back into a stream buffer. The current pointer must exist and lie
    /// past the start. Then at least one of these must hold: _Meta is the 0xFFFF sentinel, _Meta
    /// equals the character just before the pointer, or bit 2 of the flags at offset 60 is clear.
    /// On success the pointer moves back one and _Meta is written, except for the sentinel, which
    /// is left unwritten and reported as 0. For example, with 'a' before the pointer, ejv('a')
    /// returns 'a'. On failure the result is 0xFFFF.
    /// </summary>
    internal static unsafe ushort ejv(std.iq* a, ushort _Meta)
    {
        char* pChar = hbz((std.ln*)a);
        if (pChar != null && pChar > hai((std.ln*)a) && (0xFFFF == _Meta || (int)_Meta == (int)*(ushort*)((IntPtr)pChar - 2) || (*(int*)((IntPtr)a + 60) & 2) == 0))
        {
            hbx((std.ln*)a, -1);
            if ((int)_Meta != (int)ushort.MaxValue)
                *(ushort*)hbz((std.ln*)a) = _Meta;
            return _Meta == ushort.MaxValue ? (ushort)0 : _Meta;
        }
        return ushort.MaxValue;
    }

    /// <summary>
    /// The first int is zeroed before emp copies from f, so emp always starts from an empty target.
    /// </summary>
    [SpecialName]
    internal static unsafe boost.ia* ekd(boost.ia* a, boost.ia* f)
    {
        *(int*)a = 0;
        emp((boost.ib*)a, (boost.ib*)f);
        return a;
    }

    internal static unsafe void eke(boost.ib* a) => elt(a);

    /// <summary>
    /// The type_info pointer is kept 4 bytes into the object.
    /// </summary>
    internal static unsafe type_info** eki(boost.hz* a) => (type_info**)((IntPtr)a + 4);

    /// <summary>
    /// The narrow-character version of ejv: -1 is the sentinel and the previous byte is compared as
    /// a signed char. On success it returns _Meta, or 0 for -1. When no putback is possible it
    /// returns -1.
    /// </summary>
    internal static unsafe int ekp(std.jd* a, int _Meta)
    {
        sbyte* pChar = hbt((std.ll*)a);
        if (pChar != null && pChar > hbr((std.ll*)a) && (-1 == _Meta || (sbyte)_Meta == *(sbyte*)((IntPtr)pChar - 1) || (*(int*)((IntPtr)a + 60) & 2) == 0))
        {
            hbn((std.ll*)a, -1);
            if (_Meta != -1)
                *hbt((std.ll*)a) = (sbyte)_Meta;
            return _Meta == -1 ? 0 : _Meta;
        }
        return -1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ekw(boost.hl* a) => *(byte*)((IntPtr)a + 4) != 0;

    /// <summary>
    /// gzw is called with the int at offset 0 only while the flag byte at offset 4 (the one ekw
    /// reports) is set.
    /// </summary>
    internal static unsafe void ekx(boost.hl* a)
    {
        if (*(byte*)((IntPtr)a + 4) == 0)
            return;
        gzw(*(int*)a);
    }

    internal static unsafe void eky(std.hn* a)
    {
        uint num = (uint)*(int*)((int*)a + 1);
        if (num == 0U) return;
        fgc(num);
    }

    /// <summary>
    /// Unlike most release helpers here, the handle is read from the first int, not the second, and
    /// it goes to ehx.
    /// </summary>
    internal static unsafe void elb(boost.hh* a)
    {
        uint num = (uint)*(int*)a;
        if (num == 0U) return;
        ehx(num);
    }

    /// <summary>
    /// Measures the NUL-terminated string and passes its length to the three-argument fgv. For
    /// "abc", GetIt stops at the terminator 3 bytes in, so the length is 3. An empty string gives 0
    /// without calling GetIt.
    /// </summary>
    internal static unsafe std.gs* eld(std.gs* a, sbyte* _Ptr) => fgv(a, _Ptr, (uint)((*_Ptr == 0 ? _Ptr : GetIt(_Ptr)) - _Ptr));

    /// <summary>
    /// Looks at _Ptr+1 before it ever checks _Ptr, so callers must rule out an empty string first,
    /// as every caller here does.
    /// </summary>
    private static unsafe sbyte* GetIt(sbyte* _Ptr)
    {
        do ; while (*++_Ptr != 0);
        return _Ptr;
    }

    internal static unsafe std.gs* ele(std.gs* a, sbyte* _Ptr) => eme(a, _Ptr, (uint)((*_Ptr == 0 ? _Ptr : Module1.GetIt(_Ptr)) - _Ptr));

    /// <summary>
    /// Copy-constructs the wrapper's exception pointer from A_0 through the runtime copy routine.
    /// </summary>
    [SpecialName]
    internal static unsafe boost.exception_detail.std_exception_ptr_wrapper* eli(
        boost.exception_detail.std_exception_ptr_wrapper* a,
        boost.exception_detail.std_exception_ptr_wrapper* A_0)
    {
        __ExceptionPtrCopy((void*)a, (void*)A_0);
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool eln(std.kl.sentry* a) => *(byte*)((IntPtr)a + 4) != 0;

    [SpecialName]
    internal static unsafe boost.ib* elu(boost.ib* a, boost.ib* f)
    {
        *(int*)a = 0;
        emp(a, f);
        return a;
    }

    /// <summary>
    /// Masks off the flag in bit 0 (see ejh) to recover the aligned pointer. For example, 0x1001
    /// becomes 0x1000.
    /// </summary>
    internal static unsafe boost.detail.function.ky* elv(boost.ib* a) => (boost.detail.function.ky*)(*(int*)a & -2);

    internal static unsafe void ema(std.ho* a)
    {
        uint num = (uint)*(int*)((int*)a + 1);
        if (num == 0U) return;
        fgc(num);
    }

    internal static unsafe sbyte* emc(sbyte* _Val) => _Val;

    internal static unsafe char* emd(char* _Val) => _Val;

    /// <summary>
    /// Despite sharing the name with the eme that ele calls, this overload measures the string with
    /// GetIt and passes the length on to that three-argument eme.
    /// </summary>
    internal static unsafe std.gs* eme(std.gs* a, sbyte* _Ptr) => eme(a, _Ptr, (uint)((*_Ptr == 0 ? _Ptr : GetIt(_Ptr)) - _Ptr));

    /// <summary>
    /// Maps the -1 end-of-file sentinel to 0 and passes every other value through unchanged.
    /// </summary>
    internal static unsafe int emf(int* _Meta)
    {
        int num = *_Meta;
        int num2;
        if (num != -1)
           num2 = num;
        else
            num2 = 0;
        return num2;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool emg(sbyte* _Left, sbyte* _Right) => (int)*_Left == (int)*_Right;

    /// <summary>
    /// The wide version of emf: 0xFFFF becomes 0, and every other value is unchanged.
    /// </summary>
    internal static unsafe ushort emh(ushort* _Meta)
    {
        ushort num = *_Meta;
        return num == ushort.MaxValue ? (ushort)0 : num;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool emi(char* _Left, char* _Right) => (int)*(ushort*)_Left == (int)*(ushort*)_Right;

    /// <summary>
    /// Translates mode bits. Bit 1 being clear adds 4, bit 2 being clear adds 2, bit 8 maps to 8
    /// and bit 4 maps to 16. For example, _Mode 3 gives 0, _Mode 0 gives 6, and _Mode 9 gives 2|8 =
    /// 10.
    /// </summary>
    internal static int emn(int _Mode)
    {
        int num1 = 0;
        var num2 = ((_Mode & 1) != 0 ? num1 : 4) | ((_Mode & 2) == 0 ? 2 : 0);
        if ((_Mode & 8) != 0)
            num2 |= 8;
        if ((_Mode & 4) != 0)
            num2 |= 16;
        return num2;
    }

    /// <summary>
    /// Gives the same mapping as emn for every input.
    /// </summary>
    internal static int emq(int _Mode)
    {
        int num = 0 | ((_Mode & 1) != 0 ? 0 : 4) | ((_Mode & 2) == 0 ? 2 : 0);
        if ((_Mode & 8) != 0)
            num |= 8;
        if ((_Mode & 4) != 0)
            num |= 16;
        return num;
    }

    /// <summary>
    /// Takes the length from offset 16. The text is stored inline unless the capacity at offset 20
    /// is 16 or more, in which case it is reached through the pointer at offset 0. Both are then
    /// passed to etw.
    /// </summary>
    internal static unsafe std.kl* emy(std.kl* _Ostr, std.gs* _Str)
    {
        var num = (uint)*(int*)((IntPtr)_Str + 16);
        sbyte* pointer = (sbyte*)_Str;
        if ((uint)*(int*)((IntPtr)_Str + 20) >= 16U)
            pointer = (sbyte*)*(int*)_Str;
        return etw(_Ostr, pointer, num);
    }

    /// <summary>
    /// The wide version of emy: the text moves to a separate buffer at a capacity of 8, and eua
    /// does the writing.
    /// </summary>
    internal static unsafe std.mm* ene(std.mm* _Ostr, std.im* _Str)
    {
        var num = (uint)*(int*)((IntPtr)_Str + 16);
        char* pointer = (char*)_Str;
        if ((uint)*(int*)((IntPtr)_Str + 20) >= 8U)
            pointer = (char*)*(int*)_Str;
        return eua(_Ostr, pointer, num);
    }

    /// <summary>
    /// Returns the slot whose pointer value is higher, and _Left when the two are equal.
    /// </summary>
    internal static unsafe char** eng(char** _Left, char** _Right) => (uint)*_Left >= (uint)*_Right ? _Left : _Right;

    internal static unsafe std.iq* enh(std.iq* _Val) => _Val;

    internal static unsafe sbyte** eni(sbyte** _Left, sbyte** _Right) => (uint)*_Left >= (uint)*_Right ? _Left : _Right;

    internal static unsafe std.jd* enj(std.jd* _Val) => _Val;

    internal static unsafe sbyte* enl(sbyte* _Val) => _Val;

    internal static unsafe char* enm(char* _Val) => _Val;

    [SpecialName]
    internal static unsafe std.iv* eou(std.iv* a, std.iv* A_0) => a;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool eqj(std.mm.sentry* a) => *(byte*)((IntPtr)a + 4) != 0;

    /// <summary>
    /// Returns the wide text start, which is inline below capacity 8 and otherwise the stored
    /// pointer. fix's empty state, with capacity 7, therefore uses the inline buffer.
    /// </summary>
    internal static unsafe char* erz(std.im* a)
    {
        var pointer = (char*)a;
        if ((uint)*(int*)((IntPtr)a + 20) >= 8U)
            pointer = (char*)*(int*)a;
        return pointer;
    }

    internal static unsafe sbyte* esa(std.gs* a)
    {
        var pointer = (sbyte*)a;
        if ((uint)*(int*)((IntPtr)a + 20) >= 16U)
            pointer = (sbyte*)*(int*)a;
        return pointer;
    }

    internal static unsafe void etv(boost.ng* a, void* A_0)
    {
    }

    internal static unsafe boost.detail.sp_any_pointer* eyq(boost.detail.sp_any_pointer* a, boost.hx* A_0) => a;

    /// <summary>
    /// Stores v's 32-bit value at offset 8 of x. The ru and rv variants use offsets 12 and 16, so
    /// each kind of value has its own slot.
    /// </summary>
    internal static unsafe boost.exception_detail.ga* eyr(boost.exception_detail.ga* x, boost.rt* v)
    {
        *(int*)((IntPtr)x + 8) = *(int*)v;
        return x;
    }

    internal static unsafe boost.exception_detail.ga* eys(boost.exception_detail.ga* x, boost.ru* v)
    {
        *(int*)((IntPtr)x + 12) = *(int*)v;
        return x;
    }

    internal static unsafe boost.exception_detail.ga* eyt(boost.exception_detail.ga* x, boost.rv* v)
    {
        *(int*)((IntPtr)x + 16) = *(int*)v;
        return x;
    }

    /// <summary>
    /// Uses the same slot layout as eyr (8, 12, 16), applied to the fz type.
    /// </summary>
    internal static unsafe boost.exception_detail.fz* eyv(boost.exception_detail.fz* x, boost.rt* v)
    {
        *(int*)((IntPtr)x + 8) = *(int*)v;
        return x;
    }

    internal static unsafe boost.exception_detail.fz* eyw(boost.exception_detail.fz* x, boost.ru* v)
    {
        *(int*)((IntPtr)x + 12) = *(int*)v;
        return x;
    }

    internal static unsafe boost.exception_detail.fz* eyx(boost.exception_detail.fz* x, boost.rv* v)
    {
        *(int*)((IntPtr)x + 16) = *(int*)v;
        return x;
    }

    internal static unsafe boost.rt* ezc(boost.rt* _Arg) => _Arg;

    internal static unsafe boost.exception_detail.ga* ezd(boost.exception_detail.ga* x, boost.rt* v)
    {
        *(int*)((IntPtr)x + 8) = *(int*)v;
        return x;
    }

    internal static unsafe boost.ru* eze(boost.ru* _Arg) => _Arg;

    internal static unsafe boost.exception_detail.ga* ezf(boost.exception_detail.ga* x, boost.ru* v)
    {
        *(int*)((IntPtr)x + 12) = *(int*)v;
        return x;
    }

    internal static unsafe boost.rv* ezg(boost.rv* _Arg) => _Arg;

    internal static unsafe boost.exception_detail.ga* ezh(boost.exception_detail.ga* x, boost.rv* v)
    {
        *(int*)((IntPtr)x + 16) = *(int*)v;
        return x;
    }

    internal static unsafe boost.exception_detail.fz* ezj(boost.exception_detail.fz* x, boost.rt* v)
    {
        *(int*)((IntPtr)x + 8) = *(int*)v;
        return x;
    }

    internal static unsafe boost.exception_detail.fz* ezk(boost.exception_detail.fz* x, boost.ru* v)
    {
        *(int*)((IntPtr)x + 12) = *(int*)v;
        return x;
    }

    internal static unsafe boost.exception_detail.fz* ezl(boost.exception_detail.fz* x, boost.rv* v)
    {
        *(int*)((IntPtr)x + 16) = *(int*)v;
        return x;
    }

    /// <summary>
    /// Measures _Ptr as eld does and forwards the offset and length to the four-argument ezn.
    /// </summary>
    internal static unsafe std.gs* ezn(std.gs* a, uint _Off, sbyte* _Ptr) => ezn(a, _Off, _Ptr, (uint)((*_Ptr == 0 ? _Ptr : GetIt(_Ptr)) - _Ptr));

    internal static unsafe boost.exception_detail.ga* ezr(boost.exception_detail.ga* x, boost.rt* y)
    {
        *(int*)((IntPtr)x + 8) = *(int*)y;
        return x;
    }

    internal static unsafe boost.exception_detail.ga* ezs(boost.exception_detail.ga* x, boost.ru* y)
    {
        *(int*)((IntPtr)x + 12) = *(int*)y;
        return x;
    }

    internal static unsafe boost.exception_detail.ga* ezt(boost.exception_detail.ga* x, boost.rv* y)
    {
        *(int*)((IntPtr)x + 16) = *(int*)y;
        return x;
    }

    internal static unsafe boost.detail.sp_any_pointer* ezv(boost.detail.sp_any_pointer* a, boost.exception_detail.ga* A_0)
    {
        return a;
    }

    internal static unsafe boost.exception_detail.fz* ezw(boost.exception_detail.fz* x, boost.rt* y)
    {
        *(int*)((IntPtr)x + 8) = *(int*)y;
        return x;
    }

    internal static unsafe boost.exception_detail.fz* ezx(boost.exception_detail.fz* x, boost.ru* y)
    {
        *(int*)((IntPtr)x + 12) = *(int*)y;
        return x;
    }

    internal static unsafe boost.exception_detail.fz* ezy(boost.exception_detail.fz* x, boost.rv* y)
    {
        *(int*)((IntPtr)x + 16) = *(int*)y;
        return x;
    }

    internal static unsafe boost.detail.sp_any_pointer* faa(
        boost.detail.sp_any_pointer* a,
        boost.exception_detail.fz* A_0)
        => a;

    /// <summary>
    /// Always returns null, whatever the object holds.
    /// </summary>
    internal static unsafe void* fac(boost.detail.tw* a) => null;

    internal static unsafe void* fad(boost.detail.tw* a, type_info* A_0) => null;

    internal static unsafe void* fae(boost.detail.tw* a, type_info* A_0) => null;

    internal static unsafe void* fah(boost.detail.tx* a) => null;

    internal static unsafe void* fai(boost.detail.tx* a, type_info* A_0) => null;

    internal static unsafe void* faj(boost.detail.tx* a, type_info* A_0) => null;

    /// <summary>
    /// Applies hax with two fixed arguments and returns the same pointer so the call can be
    /// chained.
    /// </summary>
    internal static unsafe std.ios_base* feg(std.ios_base* _Iosbase)
    {
        hax(_Iosbase, 2048, 3584);
        return _Iosbase;
    }

    [SpecialName]
    internal static unsafe std.pt* fei(std.pt* a, std.pt* A_0) => a;

    /// <summary>
    /// Stores the pointer v as a 32-bit value; eyr and its variants later copy it into their slots.
    /// </summary>
    internal static unsafe boost.rt* fej(boost.rt* a, sbyte* v)
    {
        *(int*)a = (int)v;
        return a;
    }

    internal static unsafe boost.ru* fek(boost.ru* a, sbyte* v)
    {
        *(int*)a = (int)v;
        return a;
    }

    internal static unsafe boost.rv* fel(boost.rv* a, int v)
    {
        *(int*)a = v;
        return a;
    }

    internal static void fem(
        boost.detail.sp_any_pointer A_0,
        boost.detail.sp_any_pointer A_1,
        boost.detail.sp_any_pointer A_2)
    {
    }

    /// <summary>
    /// Returns the character count held at offset 16.
    /// </summary>
    internal static unsafe uint ffq(std.im* a) => (uint)*(int*)((IntPtr)a + 16);

    internal static unsafe std.gs* ffr(std.gs* _Arg) => _Arg;

    /// <summary>
    /// Initializes a through fjv from the pointer-sized value at the start of x.
    /// </summary>
    internal static unsafe boost.exception_detail.hq* ffs(boost.exception_detail.hq* a, boost.exception_detail.hq* x)
    {
        fjv(a, *(int*)x);
        return a;
    }

    internal static unsafe void ffu(std.exception* A_0)
    {
    }

    internal static unsafe std.mp* ffv(std.mp* _Arg) => _Arg;

    internal static unsafe std.mn* ffx(std.mn* _Arg) => _Arg;

    /// <summary>
    /// Calls ffz when _Off exceeds the size stored at offset 16. An offset equal to the size is
    /// accepted.
    /// </summary>
    internal static unsafe void fga(std.mo* a, uint _Off)
    {
        if ((uint)*(int*)((IntPtr)a + 16) < _Off)
            ffz();
    }

    internal static unsafe void fft(void* A_0, void* A_1)
    {
    }

    internal static unsafe std.mn* fge(std.mn* _Arg) => _Arg;

    internal static unsafe std.zf* fgf(std.zf* _Val) => _Val;

    internal static unsafe std.zf* fgg(std.zf* _Val) => _Val;

    internal static unsafe char** fgi(char** _Arg) => _Arg;

    internal static unsafe void fgj(char** _Obj, char** a) => *(int*)_Obj = *(int*)a;

    internal static unsafe void fgk(std.im* a, std.im* _Right)
    {
    }

    internal static unsafe char* fgm(std.zf* a)
    {
        var pointer = (char*)a;
        if ((uint)*(int*)((IntPtr)a + 20) >= 8U)
            pointer = (char*)*(int*)a;
        return pointer;
    }

    /// <summary>
    /// _Count is in UTF-16 units, so twice as many bytes are moved. memmove allows the two ranges
    /// to overlap.
    /// </summary>
    internal static unsafe char* fgn(char* _First1, char* _First2, uint _Count)
    {
        memmove(_First1, _First2, _Count * 2);
        return _First1;
    }

    internal static unsafe std.gs* fgv(std.gs* a, sbyte* _Ptr) => fgv(a, _Ptr, (uint)((*_Ptr == 0 ? _Ptr : GetIt(_Ptr)) - _Ptr));

    internal static unsafe std.mp* fgw(std.mp* a, std.mp* _Al) => a;

    internal static unsafe sbyte fhi(int* _Meta) => (sbyte)*_Meta;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool fhj(int* _Left, int* _Right) => *_Left == *_Right;

    /// <summary>
    /// The cast through byte keeps the result between 0 and 255. For example, a char holding -1
    /// gives 255, not -1, so it never collides with the -1 sentinel.
    /// </summary>
    internal static unsafe int fhk(sbyte* _Ch) => (byte)*_Ch;

    internal static int fhl() => -1;

    internal static unsafe boost.detail.shared_count* fhn(boost.detail.shared_count* a)
    {
        *(int*)a = 0;
        return a;
    }

    /// <summary>
    /// Swaps the counter pointers held by a and r without touching any counts.
    /// </summary>
    internal static unsafe void fho(boost.detail.shared_count* a, boost.detail.shared_count* r)
    {
        boost.detail.sp_counted_base* spCountedBase = (boost.detail.sp_counted_base*)*(int*)r;
        *(int*)r = *(int*)a;
        *(int*)a = (int)spCountedBase;
    }

    [return: MarshalAs(UnmanagedType.U2)]
    internal static unsafe char fhp(ushort* _Meta) => (char)*_Meta;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool fhq(ushort* _Left, ushort* _Right) => (int)*_Left == (int)*_Right;

    internal static unsafe ushort fhr(char* _Ch) => *(ushort*)_Ch;

    internal static ushort fhs() => ushort.MaxValue;

    /// <summary>
    /// Returns the sum of the 64-bit values at offsets 0 and 8.
    /// </summary>
    internal static unsafe long fhu(std.ir* a) => *(long*)((IntPtr)a + 8) + *(long*)a;

    internal static unsafe QwpUpgradeNotifier* fhy() => clf;

    internal static unsafe std.mn* fhz(std.mn* _Arg) => _Arg;

    internal static unsafe std.mn* fib(std.mn* a, std.mn* _Al) => a;

    internal static unsafe char* hji(std.zf* a)
    {
        var pointer = (char*)a;
        if ((uint)*(int*)((IntPtr)a + 20) >= 8U)
            pointer = (char*)*(int*)a;
        return pointer;
    }

    /// <summary>
    /// Reports a fixed maximum element count of int.MaxValue, whatever A_0 holds.
    /// </summary>
    internal static unsafe uint fie(std.mn* A_0) => 2147483647U;

    internal static unsafe std.mn* fif(std.yt* a) => (std.mn*)a;

    internal static unsafe std.mn* fig(std.im* a) => (std.mn*)a;

    internal static unsafe uint fih(std.im* a) => 2147483646U;

    /// <summary>
    /// fme is called for counts above int.MaxValue. Any count at or below that limit, once doubled,
    /// still fits in a uint.
    /// </summary>
    internal static uint fii(uint _Count)
    {
       if (_Count > int.MaxValue)
           fme();
        return _Count << 1;
    }

    internal static unsafe char* fij(std.mn* a, uint _Count)
    {
        if (_Count > int.MaxValue)
            fme();
        var num1 = _Count * 2U;
        return (char*)(num1 >= 4096U ? fmf(num1) : num1 > 0U ? @new(num1) : null);
    }

    internal static unsafe void* fik(char** _It) => _It;

    internal static unsafe char** fil(char** _Val) => _Val;

    internal static unsafe char** fim(char** _Arg) => _Arg;

    internal static unsafe void fin(char** _Obj, char** a) => *(int*)_Obj = *(int*)a;

    internal static unsafe void fio(char* _Ptr, uint _Size)
    {
    }

    internal static unsafe char* fiq(char* _Ptr) => _Ptr;

    /// <summary>
    /// Counts the UTF-16 units before the terminator, giving 0 for an empty string without calling
    /// GetEyit.
    /// </summary>
    internal static unsafe uint fis(char* _First) => (uint)((*(short*)_First == 0 ? _First : GetEyit(_First)) - _First);

    /// <summary>
    /// Like GetIt, it steps forward before it tests, so it must not be called when the first unit
    /// is already zero.
    /// </summary>
    private static unsafe char* GetEyit(char* _First)
    {
        do ; while (*(short*)(_First += 1) != 0);
        return _First;
    }

    internal static unsafe std.mn* fit(std.mn* a) => a;

    /// <summary>
    /// Leaves an empty wide string: length 0, capacity 7 (below the threshold of 8, so inline) and
    /// a zero terminator in the inline buffer.
    /// </summary>
    internal static unsafe void fix(std.im* a)
    {
        *(int*)((IntPtr)a + 16) = 0;
        *(int*)((IntPtr)a + 20) = 7;
        *(short*)a = 0;
    }

    internal static unsafe long fiy(long* _Time) => _time64(_Time);

    internal static unsafe void fiz(std.zf._Bxty* a)
    {
    }

    internal static unsafe void fja(std.zf* a)
    {
    }

    internal static unsafe void fjb(std.yt* a)
    {
    }

    /// <summary>
    /// True when the wide text lives in a separate buffer, using the same capacity test as erz and
    /// fgm.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool fjc(std.zf* a) => (uint)*(int*)((IntPtr)a + 20) >= 8U;

    internal static unsafe std.mn* hjk(std.yt* a) => (std.mn*)a;

    internal static unsafe std.mn* hjl(std.im* a) => (std.mn*)a;

    internal static unsafe void fjd(char** _Obj)
    {
    }

    internal static unsafe void fje(std.zf* a)
    {
    }

    internal static unsafe void fjg(char* _Left, char* _Right) => *(ushort*)_Left = *(ushort*)_Right;

    internal static unsafe void fjn(std.exception_ptr* a) => __ExceptionPtrDestroy((void*)a);

    /// <summary>
    /// Copy-assigns the exception pointer through the runtime copy routine and returns a.
    /// </summary>
    [SpecialName]
    internal static unsafe std.exception_ptr* fjo(std.exception_ptr* a, std.exception_ptr* _Rhs)
    {
        __ExceptionPtrCopy((void*)a, (void*)_Rhs);
        return a;
    }

    /// <summary>
    /// Reads the container pointer kept at offset 0, which fjt sets to 0.
    /// </summary>
    internal static unsafe boost.exception_detail.error_info_container* fjs(boost.exception_detail.hq* a) => (boost.exception_detail.error_info_container*)*(int*)a;

    internal static unsafe boost.exception_detail.hq* fjt(boost.exception_detail.hq* a)
    {
        *(int*)a = 0;
        return a;
    }

    /// <summary>
    /// Placement allocation: it allocates nothing and returns _Where unchanged.
    /// </summary>
    internal static unsafe void* @new(uint __unnamed000, void* _Where, ab.__clr_placement_new_t __unnamed002) => _Where;

    /// <summary>
    /// shared_count keeps its counter pointer in the first int; when that pointer is nonzero it
    /// goes to fkd.
    /// </summary>
    internal static unsafe void fke(boost.detail.shared_count* a)
    {
        uint num = (uint)*(int*)a;
        if (num == 0U) return;
        fkd(num);
    }

    /// <summary>
    /// The byte version of fgn: exactly _Count bytes are moved, and the ranges may overlap.
    /// </summary>
    internal static unsafe sbyte* fkg(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        memmove(_First1, _First2, _Count);
        return _First1;
    }
}
