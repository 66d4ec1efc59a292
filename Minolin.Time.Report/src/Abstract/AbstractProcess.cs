/*
 * StartProcess is a template method that runs the subclass's input, output and result-display
 * steps, always in that order.
 */
using Minolin.Time.Report.Abstract;
using Minolin.Time.Framework;
namespace Minolin.Time.Report.Abstract
{
    public abstract class AbstractProcess
    {
        public void StartProcess()
        {
            ProcessIput();
            ProcessOutPut();
            ShowResult();
        }
        public abstract void ProcessIput();
        public abstract void ProcessOutPut();
        public abstract void ShowResult();
    }
}
