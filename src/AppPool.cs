/*
 * Wraps the pool-recycle call so callers get a status string rather than an exception: fixed text
 * on success, otherwise the caught exception's message.
 */
using System;

public class AppPool
{
        // Recycles the reporting application pool and says what happened.
        public string Recycle()
        {
            string functionReturnValue = null;
            try
            {
                viewBrowseReport.RecycleAppPool();
                functionReturnValue = "Application pool recycled.";
            }
            catch (Exception excp)
            {
                // Failures come back as plain text, so callers can tell them from success only by
                // comparing with the success message.
                functionReturnValue = excp.Message;
            }
            return functionReturnValue;
        }
}
