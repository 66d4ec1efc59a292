using System;

namespace Solmevel.Presentation
{
    /// <summary>
    /// The parameter an entity's Command was executed with ("Command:Remove", a selection, ...).
    /// </summary>
    public class ItemCommandExecuteEventArgs : EventArgs
    {
        public ItemCommandExecuteEventArgs(object parameters)
        {
            Parameters = parameters;
        }

        public object Parameters { get; private set; }
    }
}
