/*
 * StartReport is a template method that reads input, then either shows an error or reports the
 * result, never both.
 */
namespace Minolin.Time.Report.Abstract
{
    public abstract class AbstractUser
    {
        public void StartReport()
        {
            InputData();
            // This runs after InputData, so the subclass's check sees the data just entered.
            if (HasInputError())
            {
                ShowError();
            }
            else
            {
                ReportResult();
            }
        }
        public abstract void InputData();
        public abstract bool HasInputError();
        public abstract void ShowError();
        public abstract void ReportResult();
    }
}
