/*
 * Enumerates the fields a crash report can carry: app and device identity, memory, stack trace,
 * configuration, logs and settings.
 */
namespace Com.Evmetia.Ims.Acra
{
    public enum ReportField
    {
        /// <summary>
        /// Members take implicit values from zero in declaration order, so inserting or reordering
        /// one shifts the number of every later field.
        /// </summary>
        ReportID,
        AppVersionCode,
        AppVersionName,
        PackageName,
        FilePath,
        PhoneModel,
        AndroidVersion,
        Build,
        Brand,
        Product,
        TotalMemSize,
        AvailableMemSize,
        StackTrace,
        InitialConfiguration,
        CrashConfiguration,
        Display,
        UserComment,
        UserAppStartDate,
        UserCrashDate,
        DumpsysMeminfo,
        Logcat,
        Eventslog,
        Radiolog,
        IsSilent,
        DeviceID,
        InstallationID,
        DeviceFeatures,
        Environment,
        SettingsSystem,
        SettingsSecure,
        SharedPreferences
    }
}
