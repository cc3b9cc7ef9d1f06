/*
 * Hosts a native window of the "paige" class inside Windows Forms. CreateParams turns the flags
 * passed to the constructor into window styles, and the other methods reach the native control
 * through its handle, either with SendMessageW or through Module1 functions. Reading Handle
 * creates the window if it doesn't exist yet, so any of these calls can cause CreateParams to run.
 * Disposal shuts the native side down once, guarded by nativeControlHasShutDown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

partial class PaigeControl : Control
{
  private unsafe NWFView* view;
  private Int32 flags;
  private Boolean nativeControlHasShutDown;
  private Boolean needsScrollbarUpdate = false;
  private Boolean needsRefresh = false;

  public unsafe PaigeControl(NWFView* view, Int32 flags)
  {
    this.view = view;
    this.nativeControlHasShutDown = false;
    this.flags = flags;
    // Turning UserPaint off leaves painting to the native window; the control is also kept out of
    // focus and the tab order.
    this.SetStyle(ControlStyles.UserPaint, false);
    this.SetStyle(ControlStyles.Selectable, false);
    this.TabStop = false;
  }

  unsafe public void registerControl(Int32 controlID)
  {
    HWND__* nativeWindow = this.getNativeWindow();
    // The native window is registered with its view window, then sent the view window's handle as
    // the message's lParam.
    HWND__* viewWindow = Module1.getViewWindow((View*)view);

    Module1.RegisterPaigeControlScreenItem(viewWindow, nativeWindow, controlID);
    NativeHelpers.SendMessageW(nativeWindow, 5144, 0, (Int32)viewWindow);
    GC.KeepAlive(this);
  }

  unsafe public void setPaigeProperties()
  {
    Module1.SetPaigeControlScreenItemProperties(this.getNativeWindow(), flags);
    GC.KeepAlive(this);
  }
  
  unsafe public void refreshWithPrintOptions()
  {
    Module1.DoPaigeControlPrintOptionsChanged(this.getNativeWindow());
    GC.KeepAlive(this);
  }

  unsafe public void shutdownNativeControl()
  {
    // Guarded so that a later call, for example from Dispose after an explicit shutdown, doesn't
    // shut the native control down twice.
    if (false == nativeControlHasShutDown)
    {
      Int32 handle = this.Handle.ToInt32();
      Module1.ShutdownPaigeControlScreenItem(handle);
      nativeControlHasShutDown = true;
    }
  }

  unsafe public Int32 getTextHeight()
  {
    Int32 retVal = NativeHelpers.SendMessageW(this.getNativeWindow(), 5134, 0, 0);
    GC.KeepAlive(this);
    return retVal;
  }

  unsafe public Int32 getTextNumLines()
  {
    Int32 retVal = NativeHelpers.SendMessageW(this.getNativeWindow(), 4016 + 7262, 0, 0);
    GC.KeepAlive(this);
    return retVal;
  }

  unsafe public Boolean canCopySelectedText()
  {
    // Copying is allowed only when bit 0x4 of flags is set; the same bit decides whether
    // CreateParams adds style 0x800.
    if ((flags & 0x4) > 0)
    {
      Boolean retVal = Module1.IsTextSelectedInPaigeControl(this.getNativeWindow());
      GC.KeepAlive(this);
      return retVal;
    }
    GC.KeepAlive(this);
    return false;
  }

  unsafe public void copy()
  {
    if ((flags & 0x4) > 0)
    {
      NativeHelpers.SendMessageW(this.getNativeWindow(), 769, 0, 0);
    }
    GC.KeepAlive(this);
  }

  unsafe public HWND__* getNativeWindow()
  {
    Int32 retVal = this.Handle.ToInt32();
    GC.KeepAlive(this);
    return (HWND__*)retVal;
  }

    public override Size GetPreferredSize(Size proposedSize)
    {
        Size retVal = new Size();
        // The width passes through unchanged; for example, a text height of 120 gives a preferred
        // height of 130.
        retVal.Width = proposedSize.Width;
        // + 10 for
        // 5 on top and
        // 5 on bottom
        retVal.Height = this.getTextHeight() + 10;
        GC.KeepAlive(this);

        return retVal;
    }

    protected override CreateParams CreateParams
  {
    get
    {
      CreateParams cp = base.CreateParams;
      cp.ClassName = "paige";
      // STYLE: WS_CHILD | WS_VISIBLE | WS_CLIPCHILDREN | WS_CLIPSIBLINGS
      Int32 windowStyle = 0x52000004;
      Int32 flags = this.flags;

      // For example, flags 0x4 alone keep the base style and add the border: 0x52000004 |
      // 0x00800000 = 0x52800004.
      if ((flags & 0x2) > 0)
      {
        // STYLE: WS_CHILD | WS_VISIBLE | WS_CLIPCHILDREN | WS_CLIPSIBLINGS | WS_VSCROLL
        windowStyle = 0x52200044;
        needsScrollbarUpdate = true;
      }

      if ((flags & 0x1) == 0)
      {
        windowStyle |= 0x00800000; // WS_BORDER
      }

      if ((flags & 0x4) == 0)
      {
        windowStyle |= 0x00000800;
      }

      if ((flags & 0x8) > 0)
      {
        needsScrollbarUpdate = true;
        windowStyle |= 0x00A00840; // STYLE: WS_BORDER | WS_VSCROLL
      }

      needsRefresh = true;
      cp.Style = (Int32)windowStyle;
      GC.KeepAlive(this);
      return cp;
    }
  }

  protected override void Dispose(Boolean disposing)
  {
    try
    {
      if (disposing)
      {
        // Only an explicit Dispose shuts the native control down; the finalizer path skips it.
        shutdownNativeControl();
      }
    }
    finally
    {
      base.Dispose(disposing);
    }
  }
}
