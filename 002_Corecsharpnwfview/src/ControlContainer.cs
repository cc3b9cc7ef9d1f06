/*
 * Lets a container add, remove, place and read the bounds of its child controls. Bounds pass
 * through native RECT pointers.
 */
using System.Windows.Forms;

internal interface ControlContainer
{
    void addControl(Control control);

    void removeControl(Control control);

    unsafe void moveControl(Control control, tagRECT* box);

    unsafe void getControlRect(Control control, tagRECT* box);

    Control.ControlCollection getControlCollection();
}
