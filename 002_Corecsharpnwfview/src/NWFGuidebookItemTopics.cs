using System;
using System.Windows.Forms;

partial class NWFGuidebookItem
{
  unsafe public NWFGuidebookItem(NWFView* view, ScreenTemplateItem* sti) :
    base(view, sti)
  {
    control = new Panel();
  }

  public void openHelpTopic(String topicName)
  {
  }

  public void closeHelpTopic(String topicName)
  {
  }

  public void destroyGuidebook()
  {
  }
}

partial class PaigeControl
{
  unsafe public void setPaigeContent(std.cp* pml, Boolean isPrintPreview)
  {
  }
}
