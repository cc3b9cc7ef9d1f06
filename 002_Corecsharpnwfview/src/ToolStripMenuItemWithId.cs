/*
 * A menu item that carries an integer id, alongside its text, click handler and optional shortcut
 * keys; the id can be read or changed after construction.
 */
using System;
using System.Windows.Forms;

class ToolStripMenuItemWithId : ToolStripMenuItem
{
  private Int32 id;

  public ToolStripMenuItemWithId(Int32 id, String text, EventHandler onClick,
    Keys shortcutKeys)
    : base(text, null, onClick, shortcutKeys)
  {
    this.id = id;
  }

  public ToolStripMenuItemWithId(Int32 id, String text, EventHandler onClick) 
    : base(text, null, onClick)
  {
    this.id = id;
  }

  public Int32 getId()
  {
    return this.id;
  }

  public void setId(Int32 id)
  {
    this.id = id;
  }
}
