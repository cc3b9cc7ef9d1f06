/*
 * A text button drawn over a background image. OnPaintBackground chooses the picture by state in
 * updateBackgroundImage and hands it, with the four margins and the control size, to
 * ImageRenderer.drawBorderImage. OnPaint then centres the text and, when focused, draws a focus
 * rectangle. The hover and pressed flags and the 200 ms click timer work as in GraphicButton.
 * PerformClick does nothing while disabled, and a disabled button without disabledImage keeps its
 * state image.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal class GraphicTextButton : Control, IButtonControl
{
    /// <summary>
    /// Pressed flag. It is set by mouse down, by PerformClick when enabled, or by moving back
    /// inside while captured. It is cleared by mouse up, by moving outside, and by the timer tick.
    /// </summary>
    private bool selected;

    private bool hover;

    /// <summary>
    /// Set by NotifyDefault, which a Form calls on its accept button.
    /// </summary>
    private bool isDefault;

    private DialogResult dialogResult;

    /// <summary>
    /// The four margins are passed unchanged to ImageRenderer.drawBorderImage and all default to 0.
    /// </summary>
    private int m_marginLeft;

    private int m_marginRight;

    private int m_marginTop;

    private int m_marginBottom;

    private Image m_disabledImage;

    private Image m_normalImage;

    private Image m_pressedImage;

    private Image m_defaultImage;

    private Image m_defaultPressedImage;

    private Image m_hoverImage;

    private Image m_defaultHoverImage;

    /// <summary>
    /// Keeps the pressed background visible for 200 ms before a keyboard or programmatic click
    /// runs.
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

    public GraphicTextButton()
    {
        // If any step below throws, the finally block disposes the partly built control.
        bool flag = false;
        try
        {
            selected = false;
            hover = false;
            isDefault = false;
            SetStyle(ControlStyles.Selectable, value: true);
            // Background and text are painted in separate passes; double buffering shows them
            // together instead of one after the other.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, value: true);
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
        // A disabled button ignores Space and PerformClick. Otherwise it shows pressed until
        // clickTimer_Tick releases it and calls OnClick.
        if (Enabled)
        {
            selected = true;
            Invalidate();
            clickTimer.Start();
        }
        GC.KeepAlive(this);
    }

    public int marginLeft
    {
        get
        {
            return m_marginLeft;
        }
        set
        {
            m_marginLeft = value;
        }
    }

    public int marginRight
    {
        get
        {
            return m_marginRight;
        }
        set
        {
            m_marginRight = value;
        }
    }

    public int marginTop
    {
        get
        {
            return m_marginTop;
        }
        set
        {
            m_marginTop = value;
        }
    }

    public int marginBottom
    {
        get
        {
            return m_marginBottom;
        }
        set
        {
            m_marginBottom = value;
        }
    }

    public Image disabledImage
    {
        get
        {
            return m_disabledImage;
        }
        set
        {
            m_disabledImage = value;
        }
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
            // The image applies at once only in the plain state; otherwise updateBackgroundImage
            // picks it up at the next background paint.
            if (!selected && !hover)
            {
                BackgroundImage = value;
            }
        }
    }

    public Image pressedImage
    {
        get
        {
            return m_pressedImage;
        }
        set
        {
            m_pressedImage = value;
            if (selected)
            {
                BackgroundImage = value;
            }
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

    public Image defaultPressedImage
    {
        get
        {
            return m_defaultPressedImage;
        }
        set
        {
            m_defaultPressedImage = value;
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
            // The image applies at once only to a hovered non-default button, because a default
            // one uses defaultHoverImage instead.
            if (hover && !isDefault)
            {
                BackgroundImage = value;
            }
        }
    }

    public Image defaultHoverImage
    {
        get
        {
            return m_defaultHoverImage;
        }
        set
        {
            m_defaultHoverImage = value;
            if (hover && isDefault)
            {
                BackgroundImage = value;
            }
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
        // Repaints only when hover changes, so plain moves inside the button don't invalidate.
        if (!hover)
        {
            hover = true;
            Invalidate();
        }
        Rectangle clientRectangle = ClientRectangle;
        int y = e.Y;
        int x = e.X;
        // Moving outside while dragging clears only the pressed flag; hover stays until
        // OnMouseLeave. With capture held, moving back inside marks it pressed again.
        if (!clientRectangle.Contains(x, y))
        {
            selected = false;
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
        // Focus is taken whether or not TabStop is set.
        Focus();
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
        // When disabled, GrayText replaces the fore color.
        SolidBrush brush = new SolidBrush(ForeColor);
        if (!Enabled)
        {
            brush.Dispose();
            brush = new SolidBrush(SystemColors.GrayText);
        }
        Graphics graphics = pe.Graphics;
        string text = Text;
        Font font = Font;
        graphics.MeasureString(text, font);
        int height = Height;
        int width = Width;
        // The text is centred in the full control box shifted 2 pixels down. For a height of 30,
        // the box spans y 2 to 32.
        Rectangle zeroER = new Rectangle(0, 2, width, height);
        StringFormat stringFormat = new StringFormat();
        stringFormat.LineAlignment = StringAlignment.Center;
        stringFormat.Alignment = StringAlignment.Center;
        pe.Graphics.DrawString(Text, Font, brush, zeroER, stringFormat);
        brush.Dispose();
        stringFormat.Dispose();
        if (Focused)
        {
            // The focus rectangle is inset 3 pixels on each side. For a 100 × 30 button it runs
            // from 3,3 to 97,27.
            int height2 = Height;
            height2 -= 6;
            int width2 = Width;
            width2 -= 6;
            Rectangle rect = new Rectangle(3, 3, width2, height2);
            Color empty = Color.Empty;
            Color foreColor = ForeColor;
            ControlPaint.DrawFocusRectangle(pe.Graphics, rect, foreColor, empty);
        }
        GC.KeepAlive(this);
    }

    protected override void OnPaintBackground(PaintEventArgs pe)
    {
        // The image is picked in the background pass because that pass draws it, before OnPaint
        // draws the text.
        updateBackgroundImage();
        Image backgroundImage = BackgroundImage;
        int width = Width;
        int height = Height;
        int left = marginLeft;
        int right = marginRight;
        int top = marginTop;
        int bottom = marginBottom;
        ImageRenderer.drawBorderImage(pe.Graphics, backgroundImage, width, height, left, right, top, bottom);
        GC.KeepAlive(this);
    }

    protected override void OnKeyUp(KeyEventArgs e)
    {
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

    private void updateBackgroundImage()
    {
        Image normalImage = this.normalImage;
        if (hover && hoverImage != null)
        {
            normalImage = hoverImage;
        }
        if (selected && pressedImage != null)
        {
            normalImage = pressedImage;
        }
        // Later checks win. For example, pressing a default button that has only defaultImage set
        // shows defaultImage, not pressedImage.
        if (isDefault && defaultImage != null)
        {
            normalImage = defaultImage;
        }
        if (isDefault && hover && defaultHoverImage != null)
        {
            normalImage = defaultHoverImage;
        }
        if (isDefault && selected && defaultPressedImage != null)
        {
            normalImage = defaultPressedImage;
        }
        // With disabledImage null, a disabled button keeps its state image while OnPaint still
        // grays the text.
        if (!Enabled && disabledImage != null)
        {
            normalImage = disabledImage;
        }
        if (!(BackgroundImage == normalImage))
        {
            BackgroundImage = normalImage;
        }
    }

    private void clickTimer_Tick(object sender, EventArgs e)
    {
        // Stopping first makes each press yield one click. selected is cleared before OnClick so
        // the normal background is back when the click runs.
        clickTimer.Stop();
        selected = false;
        Invalidate();
        OnClick(EventArgs.Empty);
    }
}
