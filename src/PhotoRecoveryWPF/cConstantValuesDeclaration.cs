namespace PhotoRecoveryWPF
{
    public static class cConstantValuesDeclaration
    {
        /// <summary>
        /// Name of the start-up nag's scheduled task: the name win_Settings creates and deletes it by.
        /// </summary>
        public static readonly string cFileAssociation = StringTable.Get(2100);

        /// <summary>
        /// Goes before a colour's number to make it a colour string ("#" + 16777215 reads as #16777215).
        /// </summary>
        public const string cc2d6Va1CiFhcC1tO53 = "#";

        /// <summary>
        /// Goes after the database path in App.DataSource's connection string.
        /// </summary>
        public const string cVersion3 = ";Version=3";

        /// <summary>
        /// App.DataSource's query: every row of the results table, whose columns it reads by ordinal
        /// (the table cData reads).
        /// </summary>
        public const string eWK8JsuJ3BIexKv6G9h = "SELECT * FROM PhotoRecovery";
    }
}
