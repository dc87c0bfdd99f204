namespace ElsaFen.LANDENEX.Helper.Messages
{
    /// <summary>
    /// Central BP data setting of a study as stored by name; UnKnown when the monitor did not
    /// report it (the same name and value as CbpEnableAndSetupStatus.UnKnown).
    /// </summary>
    public enum CentralBPDataEnabledSetting
    {
        UnKnown = 255
    }

    /// <summary>
    /// Bluetooth setting of the monitor as stored by name (monitor byte 0 = No, 255 = UnKnown,
    /// anything else = Included).
    /// </summary>
    public enum BluetoothEnabledSetting
    {
        No = 0,
        Included = 1,
        UnKnown = 255
    }
}
