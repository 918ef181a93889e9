/*
 * Wraps an IAsyncResult in EventArgs, so an event raised when an asynchronous operation finishes
 * can hand that result to its handlers.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Go
{
#region ThreadedOperations and CompletedEventArgs

internal class OperationCompletedEventArgs : EventArgs
{
    private IAsyncResult asyncResult;

    public IAsyncResult AsyncResult
    {
        get { return asyncResult; }
        set { asyncResult = value; }
    }

    /// <summary>
    /// Stores the given result as passed, with no null check.
    /// </summary>
    public OperationCompletedEventArgs(IAsyncResult asyncResult)
    {
        this.asyncResult = asyncResult;
    }
} 
#endregion
}
