// Small replacement for PushSharp 4 (PushSharp.Core), written for this suite with only the members
// Bramero.Messenger.Lib uses: the callback types of the broker's events.
using System;

namespace PushSharp.Core
{
    public delegate void NotificationSuccessDelegate<TNotification>(TNotification notification);

    public delegate void NotificationFailureDelegate<TNotification>(TNotification notification, AggregateException exception);
}
