namespace Corecsharp_nwfview
{
    using System;
    using System.Windows.Forms;

    internal partial class NWFDateWidgetItem
    {
        /// <summary>
        /// One day at a time, today selected; the popup keeps later choices itself.
        /// </summary>
        private void setCurrentDateSelection(MonthCalendar calendar)
        {
            calendar.MaxSelectionCount = 1;
            calendar.SetDate(DateTime.Today);
        }

        private unsafe void handleDateSelection(object sender, DateRangeEventArgs e)
        {
            this.popup.Close();
            Module1.getView(this.view).dateChosen(this.getItemID(), e.Start);
        }
    }
}
