/*
 * Handles copy-data window messages, whose LParam points to a COPYDATASTRUCT, by switching on its
 * dwData code. Codes 100 and 101 decode the payload as UTF-8 text and pass it to the view's
 * documentRequest or commandRequest. Code 102 ignores the payload; it brings the frontmost owned
 * form forward and flashes it. handleCopyData returns 1 for these three codes and 0 for any other
 * code or a null pointer.
 */
using System.Windows.Forms;

internal unsafe partial class CopyDataHandler
{
	private const uint DocumentRequest = 100;
	private const uint CommandRequest = 101;
	private const uint ActivationRequest = 102;

	private NWFView view;

	internal CopyDataHandler(NWFView view) {
		this.view = view;
	}

	// returns 1 when the message was handled
	internal int handleCopyData(ref Message m) {
		tagCOPYDATASTRUCT* data = (tagCOPYDATASTRUCT*)m.LParam.ToPointer();
		int handled = 0;

		if (data != null) {
			switch ((uint)data->dwData) {
			case DocumentRequest:
				handleDocumentRequest(data);
				handled = 1;
				break;
			case CommandRequest:
				handleCommandRequest(data);
				handled = 1;
				break;
			case ActivationRequest:
				handleActivationRequest(data);
				handled = 1;
				break;
			}
		}
		return handled;
	}

	// follows owned forms down to the one in front
	internal Form findFrontForm(Form parent) {
		if (parent.OwnedForms.Length == 0)
			return parent;
		// Only the first owned form is followed at each level: if main owns A and A owns B, the
		// result is B.
		return findFrontForm(parent.OwnedForms[0]);
	}

	internal void flashForm(Form form) {
		form.Focus();
		// Three flashes 50 ms apart block the UI thread for about 150 ms.
		for (uint count = 3; count > 0; count--) {
			NativeHelpers.FlashWindow((HWND__*)form.Handle.ToPointer(), 1);
			NativeHelpers.Sleep(50);
		}
		// Passing 0 puts the window's caption back to its normal state after the flashes.
		NativeHelpers.FlashWindow((HWND__*)form.Handle.ToPointer(), 0);
	}
}

internal unsafe partial class CopyDataHandler
{
	private static string getText(tagCOPYDATASTRUCT* data) {
		// cbData counts bytes, so a sender that includes the terminating zero leaves a trailing
		// '\0'; for example, "abc\0" as 4 bytes becomes "abc".
		return System.Text.Encoding.UTF8.GetString((byte*)data->lpData, (int)data->cbData).TrimEnd('\0');
	}

	internal void handleDocumentRequest(tagCOPYDATASTRUCT* data) {
		view.documentRequest(getText(data));
	}

	internal void handleCommandRequest(tagCOPYDATASTRUCT* data) {
		view.commandRequest(getText(data));
	}

	// brings the form in front forward and flashes it
	internal void handleActivationRequest(tagCOPYDATASTRUCT* data) {
		Form front = findFrontForm(view.getForm());
		front.Activate();
		flashForm(front);
	}
}
