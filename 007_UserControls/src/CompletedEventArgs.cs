/*
 * Event data with a single read-only flag, Status, fixed when the instance is built.
 */
using System;


namespace UserControls
{
    public class CompletedEventArgs : EventArgs
    {
        bool _status;

        public CompletedEventArgs(bool status)
        {
            _status = status;
        }

        public bool Status
        {
            get
            {
                return _status;
            }
        }

    }
}
