namespace Corecsharp_nwfview
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    internal partial class NWFDateWidgetItem
    {
        private void setCurrentDateSelection(MonthCalendar calendar)
        {
        }

        private void handleDateSelection(object sender, DateRangeEventArgs e)
        {
        }
    }

    internal partial class NWFIconItem
    {
        protected Icon loadIcon(int iconId)
        {
            return SystemIcons.Information;
        }
    }
}
