/*
 * Wraps a GraphicButton as a view item, sized from the button's normal image, while placement is
 * handed to whatever container it joins. The container is stored by addToContainer and cleared by
 * removeFromContainer, so getRect and move work only between those two calls.
 */
using System.Windows.Forms;

//
//  NWFAddressWidgetItem
//

class NWFAddressWidgetItem: NWFViewItem
{
    GraphicButton control;

    public unsafe NWFAddressWidgetItem(NWFView *view, ScreenTemplateItem *sti)
        : base(view,sti)
    {
        // If creating the button throws, success stays false and the finally block disposes the
        // half-built item before the exception propagates.
        bool success = false;
		
        try {
            control = new GraphicButton();
            // Keeps keyboard tabbing from focusing the button.
            control.TabStop = false;
           
            success = true;
        }
        finally {
            if (success == false)
                Dispose(true);
        }
    }    

    public override void addToContainer(ControlContainer container)
    {
        this.container = container;
        container.addControl(control);
    }
    
    public override void removeFromContainer()
    {
        container.removeControl(control);
        container = null;
    }
    
    public override unsafe void getRect(tagRECT *box)
    {
        container.getControlRect(control, box);
    }
    
    public override unsafe void move(tagRECT *box)
    {
        container.moveControl(control, box);
    }
    
    public override int measureWidth()
    {
        return(control.normalImage.Width);
    }
    
    public override int measureHeight(int desiredLines)
    {
        // desiredLines is ignored; height is always the normal image's height.
        return(control.normalImage.Height);
    }
    
    public override unsafe void getTrueDimensions(tagRECT *dimensions)
    {
        dimensions->left = 0;
        dimensions->top = 0;
        dimensions->right = control.normalImage.Width;
        dimensions->bottom = control.normalImage.Height;
    }
    
    public override Control getControl()
    {
        return(control);
    }
}
