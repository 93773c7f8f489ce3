namespace PhotoRecoveryWPF.Settings
{
    // The names of RegistrySettings' registry values (1..14). The member names are not in the
    // source and are not made up: each value's name is its number.
    internal enum RegistrySettingName
    {
    }
}
