/*
 * Lists the ways a crash may be surfaced; every mode except Silent is marked Obsolete as not
 * implemented.
 */
using System;


namespace Com.Evmetia.Ims.Acra
{
    public enum InteractionMode
    {
        Silent,
        [Obsolete("Not implemented yet")] Notification,
        [Obsolete("Not implemented yet")] Toast,
        [Obsolete("Not implemented yet")] Dialog
    }
}
