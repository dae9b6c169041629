namespace CubeTapeManager3
{
    /// <summary>
    /// Options > Factory Settings: the list of every device setting.
    /// </summary>
    static class FactorySettings
    {
        public static void Run()
        {
            using (ListSettings list = new ListSettings())
            {
                list.ShowDialog();
            }
        }
    }
}
