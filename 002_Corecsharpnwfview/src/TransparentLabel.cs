using System.Windows.Forms;

internal class TransparentLabel : NoPaddingLabel
{
    public TransparentLabel()
    {
        bool flag = false;
        try
        {
            // Lets a transparent BackColor be set; together with the extended style below, the
            // parent shows through.
            SetStyle(ControlStyles.SupportsTransparentBackColor, value: true);
            BackColor = System.Drawing.Color.Transparent;
            SetStyle(ControlStyles.ResizeRedraw, value: true);
            // Double buffering stays off, because a buffered paint would cover the parent content
            // that should show through.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, value: false);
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

    protected override CreateParams CreateParams
    {
        get
        {
            CreateParams createParams = base.CreateParams;
            // 32 is WS_EX_TRANSPARENT, so siblings underneath are painted before this control.
            createParams.ExStyle |= 32;
            return createParams;
        }
    }

    /// <summary>
    /// Paints no background over what lies underneath. Mono has no WS_EX_TRANSPARENT, so there
    /// the transparent BackColor paints the parent's background instead.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs paintEventArgs)
    {
        if (System.Type.GetType("Mono.Runtime") != null)
        {
            base.OnPaintBackground(paintEventArgs);
        }
    }
}
