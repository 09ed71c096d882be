/*
 * Carries the previous and the new NodeStatus of a status change, both fixed at construction;
 * ToString prints them for logs.
 */
using System;

namespace LordaNix.Cry
{
    /// <summary>
    /// Смена состояния ноды
    /// </summary>
    public class NodeStatusChangeEventArgs : EventArgs
    {
        public NodeStatus OldStatus { get; private set; }
        public NodeStatus NewStatus { get; private set; }

        public NodeStatusChangeEventArgs(NodeStatus oldStatus, NodeStatus newStatus)
        {
            OldStatus = oldStatus;
            NewStatus = newStatus;
        }

        public override string ToString()
        {
            return string.Format("OldStatus: {0}, NewStatus: {1}", OldStatus, NewStatus);
        }
    }
}
