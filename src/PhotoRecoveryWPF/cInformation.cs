using System.Collections.Generic;
using PhotoRecoveryWPF.DataClasses.Helper;

namespace PhotoRecoveryWPF
{
    /// <summary>
    /// The catalog entry last picked (nothing in the program picks one yet).
    /// </summary>
    public static class Catalog
    {
        public static cGlobal.Catalog lastSelectedCatalogItem;
    }

    /// <summary>
    /// The entries MainWindow.AddCatalogImages lists for a catalog entry: the entry itself.
    /// </summary>
    public static class cInformation
    {
        public static List<cGlobal.Catalog> getInformationItemList(cGlobal.Catalog item)
        {
            List<cGlobal.Catalog> list = new List<cGlobal.Catalog>();
            if (item != null)
            {
                list.Add(item);
            }
            return list;
        }
    }
}
