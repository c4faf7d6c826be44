/*
 * Exception for task control errors, built from a message or wrapping another exception and
 * reusing its message.
 */
using System;


using dmsgwlog;

namespace dmsgw.Tasks
{
    public class TaskControlException : ApplicationException
    {
        public TaskControlException(string message)
            : base(message)
        {
        }
        public TaskControlException(Exception ex)
            : base(ex.Message, ex)
        {
        }
    }

}
