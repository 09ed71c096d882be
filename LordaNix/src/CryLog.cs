/*
 * Holds twelve named logging switches, one per area: base, resolver, DHT, DHT storage, exceptions,
 * packets, connections, roster, sync, login connection, UI events and queue manager. They are
 * shared as static fields, so any code can reach them without an instance.
 */
using Brunet.Util;

namespace LordaNix {
  public class CryLog {
    /// <summary>
    /// The switch names do not always match the field names: BaseLog is named CryLog and
    /// DhtStorageLog is named DhtStorage, so any lookup by name must use the string.
    /// </summary>
    public static BooleanSwitch BaseLog = new BooleanSwitch("CryLog", "Low level of logging");
    public static BooleanSwitch ResolverLog = new BooleanSwitch("ResolverLog", "Address resolver log");
    public static BooleanSwitch DhtLog = new BooleanSwitch("DhtLog", "Dht log");
    public static BooleanSwitch DhtStorageLog = new BooleanSwitch("DhtStorage", "Dht storage log");
    public static BooleanSwitch ExceptionLog = new BooleanSwitch("ExceptionLog", "Exception log");
    public static BooleanSwitch PacketLog = new BooleanSwitch("PacketLog", "Packet log");
    public static BooleanSwitch ConnectionLog = new BooleanSwitch("ConnectionLog", "Connection log");
    public static BooleanSwitch RosterLog = new BooleanSwitch("RosterLog", "Roster Log");
    public static BooleanSwitch SyncLog = new BooleanSwitch("SyncLog", "Synchronization Log");
    public static BooleanSwitch LoginConnectionLog = new BooleanSwitch("LoginConnectionLog", "LoginConnection Log");
    public static BooleanSwitch UiEventLog = new BooleanSwitch("UiEventLog", "Events published to UI Log");
    public static BooleanSwitch QueueManagerLog = new BooleanSwitch("QueueManagerLog", "QueueManager Log");
  }
}
