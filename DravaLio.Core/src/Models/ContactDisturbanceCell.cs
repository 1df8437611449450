/*
 * Holds one contact item from the API and precomputes DateAndStatus for display: the breakdown
 * start time followed by a translated status label.
 */
using IO.Swagger.Model;
using Galnolio.MvvmCross.TranslatePlugin;

namespace DravaLio.Core.Models
{
    public class ContactDisturbanceCell
    {
        public ContactItemModel Model { get; private set; }

        public string DateAndStatus { get; private set; }

        public ContactDisturbanceCell(ContactItemModel model, ITranslatePlugin translator)
        {
            this.Model = model;

            // A null start gives a null string, which string.Format writes as empty. The "/" in
            // the format becomes the current culture's date separator.
            var startDate = model.BreakdownStart?.ToString("dd/MM/yyyy HH:mm");
            var status = string.Empty;
            // A null or unrecognized status leaves the label empty, so the text ends with the date
            // and a trailing space.
            if (model.Status != null) {
                switch (model.Status) {
                    case ContactItemModel.StatusEnum.Openissue:
                        status = translator.GetText("ContactOpenIssue");
                        break;
                    case ContactItemModel.StatusEnum.Solvedwithworkaround:
                        status = translator.GetText("ContactSolvedWithWorkaround");
                        break;
                    case ContactItemModel.StatusEnum.Solved:
                        status = translator.GetText("ContactSolved");
                        break;
                }
            }

            DateAndStatus = string.Format("{0} {1}", startDate, status);
        }
    }
}
