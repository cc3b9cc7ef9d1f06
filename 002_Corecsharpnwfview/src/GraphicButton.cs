/*
 * An image button that picks its picture from the hover, pressed, default-button, focus and
 * enabled states, and recomputes it on every paint. Mouse and key handlers only set the hover and
 * selected flags and invalidate. OnPaint then calls setCurrentImage, which assigns the PictureBox
 * Image. Space or PerformClick shows the pressed image, and a 200 ms timer then releases it and
 * calls OnClick, which also sets the parent form's DialogResult. A mouse click reaches OnClick
 * through the base control's own click handling.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal class GraphicButton : PictureBox, IButtonControl
{
    /// <summary>
    /// Pressed flag. It is set by mouse down, by PerformClick, or by moving back inside while the
    /// mouse is captured. It is cleared on mouse up, on leaving the client area, and when the click
    /// timer fires.
    /// </summary>
    private bool selected;

    private bool hover;

    /// <summary>
    /// Set by NotifyDefault, which a Form calls on its accept button.
    /// </summary>
    private bool isDefault;

    private DialogResult dialogResult;

    private Image m_normalImage;

    private Image m_selectedImage;

    private Image m_inactiveImage;

    private Image m_defaultImage;

    private Image m_defaultSelectedImage;

    private Image m_defaultFocusImage;

    private Image m_defaultFocusSelectedImage;

    private Image m_hoverImage;

    private Image m_hoverFocusImage;

    /// <summary>
    /// Holds back the click after a keyboard or programmatic press, so the pressed image stays up
    /// for 200 ms first.
    /// </summary>
    private Timer clickTimer;

    public virtual DialogResult DialogResult
    {
        get
        {
            return dialogResult;
        }
        set
        {
            dialogResult = value;
        }
    }

    public GraphicButton()
    {
        // If any step below throws, the finally block disposes the partly built control.
        bool flag = false;
        try
        {
            selected = false;
            hover = false;
            isDefault = false;
            // Selectable plus TabStop let the button take focus, which the focus images and the
            // Space key depend on.
            SetStyle(ControlStyles.Selectable, value: true);
            TabStop = true;
            Timer timer = new Timer();
            clickTimer = timer;
            timer.Interval = 200;
            clickTimer.Tick += clickTimer_Tick;
            GC.KeepAlive(this);
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                Dispose(disposing: true);
            }
        }
    }

    public virtual void NotifyDefault([MarshalAs(UnmanagedType.U1)] bool value)
    {
        isDefault = value;
    }

    public virtual void PerformClick()
    {
        // No click happens yet: clickTimer_Tick later clears selected and calls OnClick.
        selected = true;
        Invalidate();
        clickTimer.Start();
        GC.KeepAlive(this);
    }

    public Image normalImage
    {
        get
        {
            return m_normalImage;
        }
        set
        {
            m_normalImage = value;
            // The new image shows at once only when the button is neither pressed nor hovered;
            // otherwise the next paint picks it in setCurrentImage.
            if (!selected && !hover)
            {
                Image = value;
            }
        }
    }

    public Image selectedImage
    {
        get
        {
            return m_selectedImage;
        }
        set
        {
            m_selectedImage = value;
            if (selected)
            {
                Image = value;
            }
        }
    }

    public Image inactiveImage
    {
        get
        {
            return m_inactiveImage;
        }
        set
        {
            // Only stored here; the image takes effect at the next paint.
            m_inactiveImage = value;
        }
    }

    public Image defaultImage
    {
        get
        {
            return m_defaultImage;
        }
        set
        {
            m_defaultImage = value;
        }
    }

    public Image defaultSelectedImage
    {
        get
        {
            return m_defaultSelectedImage;
        }
        set
        {
            m_defaultSelectedImage = value;
        }
    }

    public Image defaultFocusImage
    {
        get
        {
            return m_defaultFocusImage;
        }
        set
        {
            m_defaultFocusImage = value;
        }
    }

    public Image defaultFocusSelectedImage
    {
        get
        {
            return m_defaultFocusSelectedImage;
        }
        set
        {
            m_defaultFocusSelectedImage = value;
        }
    }

    public Image hoverImage
    {
        get
        {
            return m_hoverImage;
        }
        set
        {
            m_hoverImage = value;
            if (hover)
            {
                Image = value;
            }
        }
    }

    public Image hoverFocusImage
    {
        get
        {
            return m_hoverFocusImage;
        }
        set
        {
            m_hoverFocusImage = value;
        }
    }

    protected override void OnEnter(EventArgs e)
    {
        base.OnEnter(e);
        Invalidate();
    }

    protected override void OnLeave(EventArgs e)
    {
        Invalidate();
        base.OnLeave(e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        hover = true;
        Invalidate();
        Rectangle clientRectangle = ClientRectangle;
        int y = e.Y;
        int x = e.X;
        // Outside the client area both flags clear. With the mouse captured, meaning the button
        // has been held since a press here, moving back inside marks it pressed again.
        if (!clientRectangle.Contains(x, y))
        {
            selected = false;
            hover = false;
            Invalidate();
        }
        else if (Capture)
        {
            selected = true;
            Invalidate();
        }
        base.OnMouseMove(e);
    }

    protected override void OnMouseEnter(EventArgs e)
    {
        hover = true;
        Invalidate();
        base.OnMouseEnter(e);
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        hover = false;
        Invalidate();
        base.OnMouseLeave(e);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        // Focus is taken only when the button is a tab stop, so the focus images follow a mouse
        // press.
        if (TabStop)
        {
            Focus();
        }
        selected = true;
        Invalidate();
        base.OnMouseDown(e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        selected = false;
        Invalidate();
        base.OnMouseUp(e);
    }

    protected override void OnPaint(PaintEventArgs pe)
    {
        // The image is chosen before the base PictureBox paints, so the paint always shows the
        // current state.
        setCurrentImage();
        base.OnPaint(pe);
    }

    protected override void OnKeyUp(KeyEventArgs e)
    {
        // Space clicks on key release, through the same delayed path as PerformClick.
        if (e.KeyCode == Keys.Space)
        {
            PerformClick();
        }
        base.OnKeyUp(e);
    }

    /// <summary>
    /// Like a Button, a click hands DialogResult to the parent form, so a modal dialog closes with it.
    /// </summary>
    protected override void OnClick(EventArgs e)
    {
        Form form = FindForm();
        if (form != null)
        {
            form.DialogResult = DialogResult;
        }
        base.OnClick(e);
    }

    /// <summary>
    /// Later checks win: hover, then pressed, then the default button's images, then focus images,
    /// then disabled last. A disabled button shows inactiveImage even when that is null.
    /// </summary>
    private void setCurrentImage()
    {
        Image normalImage = this.normalImage;
        if (hover)
        {
            if (Focused && hoverFocusImage != null)
            {
                normalImage = hoverFocusImage;
            }
            else if (hoverImage != null)
            {
                normalImage = hoverImage;
            }
        }
        if (selected && selectedImage != null)
        {
            normalImage = selectedImage;
        }
        // Example: a hovered, focused default button with hoverFocusImage and defaultImage both
        // set shows defaultImage, because it is checked later. defaultFocusImage is then skipped
        // while hovered.
        if (isDefault && defaultImage != null)
        {
            normalImage = defaultImage;
        }
        if (isDefault && selected && defaultSelectedImage != null)
        {
            normalImage = defaultSelectedImage;
        }
        if (Focused && !hover && defaultFocusImage != null)
        {
            normalImage = defaultFocusImage;
        }
        if (Focused && selected && defaultFocusSelectedImage != null)
        {
            normalImage = defaultFocusSelectedImage;
        }
        if (!Enabled)
        {
            normalImage = inactiveImage;
        }
        // Assigning only on change matters because setting Image invalidates the PictureBox; doing
        // it every paint would queue another repaint each time.
        if (!(Image == normalImage))
        {
            Image = normalImage;
        }
    }

    private void clickTimer_Tick(object sender, EventArgs e)
    {
        // Stopping first makes each press yield one click. selected is cleared before OnClick so
        // the released image is back when the click runs.
        clickTimer.Stop();
        selected = false;
        Invalidate();
        OnClick(EventArgs.Empty);
    }
}
