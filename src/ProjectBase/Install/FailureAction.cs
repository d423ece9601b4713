namespace ProjectBase.Install
{
    /// <summary>What the service control manager does when the service fails.</summary>
    public enum RecoverAction
    {
        /// <summary>
        /// sc failure gets this name lowercased ("restart"), so renaming the member changes the
        /// command.
        /// </summary>
        Restart = 1
    }

    /// <summary>
    /// Immutable once built.
    /// </summary>
    public class FailureAction
    {
        public FailureAction(RecoverAction action, int delay)
        {
            Action = action;
            Delay = delay;
        }

        public RecoverAction Action { get; private set; }

        /// <summary>Milliseconds before the action is taken.</summary>
        public int Delay { get; private set; }
    }
}
