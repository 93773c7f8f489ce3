/*
 * Lists drives or partitions as selectable UC_DriveInfo tiles in the spDriveInfo panel and records
 * the picked one in shared static state. f_CheckDriveType rebuilds the panel. In partition mode it
 * makes one tile per entry of cGlobal.Partitionlist; otherwise it makes one tile per ready
 * DriveInfo whose DriveType name equals its argument, and it resets and recounts the device totals
 * in cProgramVariableMethods. Each tile part is wired to a click handler that hides the main
 * window's left panel, checks the clicked tile, unchecks the others and writes driveName,
 * SelectedDriveName, SelectedDeviceType and cGlobal.IndexDrive. UControlType drives both the drive
 * filter and the device type of a pick, so it has to be set before the list is loaded. Exceptions
 * are caught rather than thrown, and most are logged through cUtils.WriteToFile with callingpath
 * as prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using PhotoRecoveryWPF.DataClasses.Helper;
using System.IO;
using PhotoRecoveryWPF.DataClasses.lang;

namespace PhotoRecoveryWPF.UserControls
{
    /// <summary>
    ///     Interaction logic for UC_Drive.xaml
    /// </summary>
    public partial class UC_Drive
    {
        /// <summary>
        /// The tile being built in the current pass of f_CheckDriveType; the drive loop sets it to
        /// null after adding each tile, while partition mode leaves the last tile here.
        /// </summary>
        private UC_DriveInfo UDrive;

        /// <summary>
        /// Snapshot from DriveInfo.GetDrives for one f_CheckDriveType call, set back to null once
        /// the panel is built.
        /// </summary>
        private DriveInfo[] allDrives;
        /// <summary>
        /// Chooses which drives A1_LoadDrives lists and which device type f_SetSelectedDeviceType
        /// records; the constructor starts it empty.
        /// </summary>
        public string UControlType;
        /// <summary>
        /// Set to the character count of the latest listed drive's name, e.g. 3 for "C:\", because
        /// Enumerable.Count runs over the characters of the string.
        /// </summary>
        public int DriveCount;
        /// <summary>
        /// Prefix that identifies this control in log lines; the constructor replaces the empty
        /// start value.
        /// </summary>
        private string callingpath = "";

        /// <summary>
        /// Win32 call that fills a volume name buffer and a file system name buffer for a root
        /// path; the size arguments give each StringBuilder's capacity in characters, and
        /// CharSet.Auto picks the Unicode entry point on current Windows.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetVolumeInformation", CharSet = CharSet.Auto)]
        private static extern bool GetVolumeInformation(String pathName,
            StringBuilder volumeNameBuffer,
            uint volumeNameSize,
            out uint volumeSerialNumber,
            out uint maximumComponentLength,
            out uint fileSystemFlags,
            StringBuilder fileSystemNameBuffer,
            uint fileSystemNameSize
            );

        public UC_Drive()
        {
            UControlType = "";
            callingpath = "UC_Drive.Source--PhotoRecoveryWPF\\UserControls\\UC_Drive.xaml----UC_Drive()";
            try
            {
                // A failure while loading the markup is logged and swallowed, so the control is
                // still constructed even if its XAML did not load.
                InitializeComponent();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("-->" + callingpath + ex.Message);
            }
        }

        /// <summary>
        /// Unit names in steps of 1024, indexed by how many times SizeSuffix divided the value.
        /// </summary>
        static readonly string[] suffix = { "B", "kB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };

        /// <summary>
        /// Divides by 1024 while the value rounded to decimalPlaces is 1000 or more, then formats
        /// it with that many decimals and the matching unit. Example: 1,536,000 becomes 1500 after
        /// one step and 1.46484375 after two, printed as "1.5 MB". Because the test uses 1000 after
        /// rounding, 1023 bytes prints as "1.0 kB" and not in bytes. The "n" format uses the
        /// current culture's separators.
        /// </summary>
        public static string SizeSuffix(Int64 value, int decimalPlaces = 1)
        {
            // Negative sizes are formatted by their magnitude with a leading minus sign, using one
            // decimal place.
            if (value < 0) { return "-" + SizeSuffix(-value, 1); }

            int i = 0;
            decimal dValue = (decimal)value;
            while (Math.Round(dValue, decimalPlaces) >= 1000)
            {
                dValue /= 1024;
                i++;
            }

            return string.Format("{0:n" + decimalPlaces + "} {1}", dValue, suffix[i]);
        }

        /// <summary>
        /// Runs the WMI query and, only when v2 is "Pathway", turns each result whose DriveType is
        /// 3 or 4 into text of the form "path (size)", adding " - Network Drive" for 4, and
        /// collects these in a local list. Any exception, such as a property missing from a result,
        /// ends the method silently.
        /// </summary>
        public static void GetSystemDetails(string query, string v2)
        {
            string driveInfo = "";

            try
            {

                List<string> drivePathList = new List<string>();
                // Get runs the query synchronously and returns the matching management objects for
                // the loop.
                var macAddresses = new ManagementObjectSearcher(query).Get();
                foreach (var mo in macAddresses)
                {
                    driveInfo = string.Empty;

                    if (v2 == "Pathway")
                    {
                        if (Convert.ToInt32(mo["DriveType"]) == 3)
                        {
                            driveInfo = string.Format(mo["path"].ToString() + " (" +
                                        SizeSuffix(Convert.ToInt64(mo["Size"]), 1) + ")");
                            if (!string.IsNullOrEmpty(driveInfo))
                                drivePathList.Add(driveInfo);
                        }
                        else if (Convert.ToInt32(mo["DriveType"]) == 4)
                        {
                            string path = mo["path"].ToString();
                            // Here Size is read through its string form, so a null Size throws and
                            // the outer catch ends the whole loop, whereas the branch above passes
                            // the object straight to Convert.ToInt64.
                            string drivesize1 = SizeSuffix(Convert.ToInt64(mo["Size"].ToString()), 1);
                            driveInfo = string.Format("{0} ({1}) - Network Drive", path, drivesize1);
                            if (!string.IsNullOrEmpty(driveInfo))
                                drivePathList.Add(driveInfo);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Rebuilds the tile list for one drive kind. "Partition" reads cGlobal.Partitionlist, and
        /// any other value is matched against DriveType names such as "Fixed", "CDRom" or
        /// "Removable". It also pre-selects drives and publishes the pick and the hard disk,
        /// removable and CD-ROM counts through cProgramVariableMethods, so those values reflect the
        /// latest call.
        /// </summary>
        public void f_CheckDriveType(string driveType)
        {
            try
            {
                // Root of the Windows system folder, e.g. "C:\", used below to spot the system
                // drive.
                string sysVarDrive =
                   new DirectoryInfo(Environment.SystemDirectory).Root.ToString();

                // clear all existing drive data
                spDriveInfo.Children.Clear();

                int top = 0;
                long totalSize = 0;
                long freeSpace = 0;
                float percent = 0;

                // The counters restart at zero on every rebuild, so they count only this call's
                // tiles; partition mode leaves all three at zero.
                cProgramVariableMethods.TotalHardDiskCount = 0;
                cProgramVariableMethods.TotalCDROMCount = 0;
                cProgramVariableMethods.TotalREMOVABLECount = 0;

                if (driveType == "Partition")
                {
                    int i = 0;

                    // Each partition entry becomes one tile keyed by its PartiationsIndex, with
                    // nothing pre-selected.
                    foreach (PartiationsList p in cGlobal.Partitionlist)
                    {
                        UDrive = new UC_DriveInfo();
                        string partName = string.Empty;

                        try
                        {
                            // Drops "Disk " and, when three or more comma parts remain, keeps only
                            // the first three joined by dashes: "Disk a,b,c,d" becomes "a-b-c". A
                            // shorter name is kept whole, minus "Disk ".
                            if (p.PartitionsName.Replace("Disk ", "").Split(',').Count() >= 3)
                            {
                                partName = p.PartitionsName.Replace("Disk ", "").Split(',')[0] + "-" + p.PartitionsName.Replace("Disk ", "").Split(',')[1] + "-" + p.PartitionsName.Replace("Disk ", "").Split(',')[2];
                            }
                            else
                            {
                                partName = p.PartitionsName.Replace("Disk ", "");
                            }
                        }
                        catch (Exception)
                        {

                        }

                        UDrive.VolumeLabel = partName;
                        UDrive.tbDriveName.Text = partName;
                        // Each part carries the partition index as Tag; the part handlers use it
                        // to find the tile, and f_setDriveInfo reads it back from tbDriveName.
                        UDrive.rdbSelect.Tag = p.PartiationsIndex;
                        UDrive.picIcon.Tag = p.PartiationsIndex;
                        UDrive.pbStatus.Tag = p.PartiationsIndex;
                        UDrive.tbTotalSpace.Tag = p.PartiationsIndex;
                        UDrive.tbDriveName.Tag = p.PartiationsIndex;
                        // Tagging the tile "Partition" makes f_setDriveInfo take IndexDrive from
                        // the partition index instead of asking MainWindow. It also makes
                        // driveName "Partition" when the tile body is clicked.
                        UDrive.Tag = "Partition";
                        UDrive.picCheckBox.Tag = p.PartiationsIndex;

                        UDrive.picIcon.Source =
                            new BitmapImage(new Uri("\\Media\\icon_drive_default.png", UriKind.Relative));
                        UDrive.rdbSelect.IsChecked = false;
                        UDrive.picCheckBox.Source =
                            new BitmapImage(new Uri("\\Media\\icon_checkbox_unchecked.png", UriKind.Relative));
                        UDrive.pbStatus.Visibility = Visibility.Collapsed;
                        UDrive.tbstatusCaption.Visibility = Visibility.Collapsed;
                        // The caption, minus "Disk ", goes through cGlobal.unicodeEscape before it
                        // is shown.
                        UDrive.tbTotalSpace.Text = cGlobal.unicodeEscape(p.Caption.Replace("Disk ", ""));
                        // Each handler is attached to both press and release, so a click sets the
                        // selection on the press and sets it again on the release.
                        UDrive.MouseLeftButtonUp += fDriveInfoControl_MouseLeftButtonDown;
                        UDrive.MouseLeftButtonDown += fDriveInfoControl_MouseLeftButtonDown;
                        UDrive.tbDriveName.MouseLeftButtonUp += tbDriveName_MouseLeftButtonDown;
                        UDrive.tbDriveName.MouseLeftButtonDown += tbDriveName_MouseLeftButtonDown;
                        UDrive.tbTotalSpace.MouseLeftButtonUp += tbTotalSpace_MouseLeftButtonDown;
                        UDrive.tbTotalSpace.MouseLeftButtonDown += tbTotalSpace_MouseLeftButtonDown;
                        UDrive.pbStatus.MouseLeftButtonUp += pbStatus_MouseLeftButtonDown;
                        UDrive.pbStatus.MouseLeftButtonDown += pbStatus_MouseLeftButtonDown;
                        UDrive.picIcon.MouseLeftButtonUp += picIcon_MouseLeftButtonDown;
                        UDrive.picIcon.MouseLeftButtonDown += picIcon_MouseLeftButtonDown;
                        UDrive.rdbSelect.MouseLeftButtonUp += rdbSelect_MouseLeftButtonDown;
                        UDrive.rdbSelect.MouseLeftButtonDown += rdbSelect_MouseLeftButtonDown;
                        UDrive.picCheckBox.MouseLeftButtonUp += picCheckBox_MouseLeftButtonUp;
                        UDrive.picCheckBox.MouseLeftButtonDown += picCheckBox_MouseLeftButtonUp;

                        spDriveInfo.Children.Add(UDrive);

                        i = i + 1;

                        top = top + 98;
                    }
                }
                else
                {
                    // Drives are enumerated on every call, so removed or newly inserted drives
                    // appear on the next rebuild.
                    allDrives = DriveInfo.GetDrives();

                    foreach (DriveInfo d in allDrives)
                    {
                        if (d != null)
                        {
                            // DeviceType is written for every enumerated drive before the filter,
                            // so afterwards it holds the type of the last drive in the system
                            // list, whether or not that drive matched.
                            cProgramVariableMethods.DeviceType = d.DriveType.ToString();
                            // Only ready drives whose DriveType name equals the argument get a
                            // tile; drives that are not ready, such as an empty disc tray, are
                            // skipped because reading their label or size would throw.
                            if (d.DriveType.ToString() == driveType)
                                if (d.IsReady)
                                {
                                    DriveCount = Enumerable.Count(d.Name.ToString());
                                    UDrive = new UC_DriveInfo();

                                    // Set & Change Drive Icon
                                    try
                                    {
                                        string label = string.Empty;
                                        // CD-ROM tiles get an empty label; other drives fall back
                                        // to "Unknown" when the volume has no label.
                                        if (driveType != cEnums.AllDriveType.CDRom.ToString())
                                            label = d.VolumeLabel == "" ? "Unknown" : d.VolumeLabel;

                                        UDrive.VolumeLabel = label;
                                        // Substring(0, 2) cuts "D:\" to "D:", giving text such as
                                        // "Data (D:)".
                                        UDrive.tbDriveName.Text = label + " (" + d.Name.Substring(0, 2) + ")";
                                        // The full drive name, e.g. "D:\", is the Tag of every
                                        // part and of the tile itself, and it becomes driveName
                                        // when the tile is picked.
                                        UDrive.rdbSelect.Tag = d.Name;
                                        UDrive.picIcon.Tag = d.Name;
                                        UDrive.pbStatus.Tag = d.Name;
                                        UDrive.tbTotalSpace.Tag = d.Name;
                                        UDrive.tbDriveName.Tag = d.Name;
                                        UDrive.Tag = d.Name;
                                        UDrive.picCheckBox.Tag = d.Name;
                                        UDrive.picCheckBox.Source = new BitmapImage(new Uri("\\Media\\icon_checkbox_unchecked.png", UriKind.Relative));
                                        try
                                        {
                                            totalSize = d.TotalSize;
                                            freeSpace = d.TotalFreeSpace;

                                            // Used share in percent for the progress bar: 100 GB
                                            // total with 25 GB free gives 75.
                                            percent = ((float)(totalSize - freeSpace) / (float)totalSize) * 100;
                                        }
                                        catch (Exception ex)
                                        {
                                            cUtils.WriteToFile("-->" + callingpath + ex);
                                        }
                                        UDrive.pbStatus.Value = percent;
                                        // Free space and total size, both from StrFormatByteSize,
                                        // with a localized resource string between them.
                                        UDrive.tbTotalSpace.Text =
                                            cProgramVariableMethods.StrFormatByteSize(Convert.ToInt64(d.TotalFreeSpace)) + " " + cResourceManager.LoadString("Free FREE_26A4C602-0AC5-4F8B-B420-04D2DF816CEB") + " " + cProgramVariableMethods.StrFormatByteSize(
                                                Convert.ToInt64(d.TotalSize));

                                        // The drive holding the system folder is pre-checked and
                                        // made the current hard disk pick. Only this branch adds
                                        // to TotalHardDiskCount, so other fixed drives are not
                                        // counted.
                                        if (sysVarDrive.StartsWith(d.Name))
                                        {
                                            UDrive.picIcon.Source =
                                                new BitmapImage(new Uri("\\Media\\icon_drive_default.png",
                                                    UriKind.Relative));
                                            UDrive.rdbSelect.IsChecked = true;
                                            UDrive.picCheckBox.Source =
                                                new BitmapImage(new Uri("\\Media\\icon_checkbox_checked.png",
                                                    UriKind.Relative));

                                            cProgramVariableMethods.driveName = d.Name;
                                            cProgramVariableMethods.SelectedDriveName = UDrive.VolumeLabel + "(" + d.Name + ")";
                                            cProgramVariableMethods.SelectedDeviceType = cEnums.DeviceType.HardDisk;
                                            cProgramVariableMethods.TotalHardDiskCount = cProgramVariableMethods.TotalHardDiskCount + 1;
                                        }
                                        else if (d.DriveType.ToString() == cEnums.AllDriveType.Removable.ToString())
                                        {
                                            UDrive.picIcon.Source =
                                                new BitmapImage(new Uri("\\Media\\icon_drive_default.png",
                                                    UriKind.Relative));
                                            UDrive.rdbSelect.IsChecked = true;
                                            UDrive.picCheckBox.Source =
                                                new BitmapImage(new Uri("\\Media\\icon_checkbox_checked.png",
                                                    UriKind.Relative));

                                            cProgramVariableMethods.driveName = d.Name;
                                            cProgramVariableMethods.SelectedDriveName = UDrive.VolumeLabel + "(" + d.Name + ")";
                                            cProgramVariableMethods.SelectedDeviceType = cEnums.DeviceType.REMOVABLE;
                                            cProgramVariableMethods.TotalREMOVABLECount = cProgramVariableMethods.TotalREMOVABLECount + 1;
                                        }
                                        else if (d.DriveType.ToString() == cEnums.AllDriveType.CDRom.ToString())
                                        {
                                            cProgramVariableMethods.TotalCDROMCount = cProgramVariableMethods.TotalCDROMCount + 1;

                                            UDrive.picIcon.Source =
                                                new BitmapImage(new Uri("\\Media\\icon_dvd_drive.png",
                                                    UriKind.Relative));
                                            UDrive.rdbSelect.IsChecked = true;
                                            UDrive.picCheckBox.Source =
                                                new BitmapImage(new Uri("\\Media\\icon_checkbox_checked.png",
                                                    UriKind.Relative));

                                            cProgramVariableMethods.SelectedDriveName = UDrive.VolumeLabel + "(" + d.Name + ")";
                                            cProgramVariableMethods.driveName = d.Name;
                                            cProgramVariableMethods.SelectedDeviceType = cEnums.DeviceType.CDROM;
                                        }
                                        else
                                        {
                                            UDrive.picIcon.Source =
                                                new BitmapImage(new Uri("\\Media\\icon_drive_default.png",
                                                    UriKind.Relative));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        cUtils.WriteToFile("-->" + callingpath + ex);
                                    }

                                    UDrive.MouseLeftButtonUp += fDriveInfoControl_MouseLeftButtonDown;
                                    UDrive.MouseLeftButtonDown += fDriveInfoControl_MouseLeftButtonDown;
                                    UDrive.tbDriveName.MouseLeftButtonUp += tbDriveName_MouseLeftButtonDown;
                                    UDrive.tbDriveName.MouseLeftButtonDown += tbDriveName_MouseLeftButtonDown;
                                    UDrive.tbTotalSpace.MouseLeftButtonUp += tbTotalSpace_MouseLeftButtonDown;
                                    UDrive.tbTotalSpace.MouseLeftButtonDown += tbTotalSpace_MouseLeftButtonDown;
                                    UDrive.pbStatus.MouseLeftButtonUp += pbStatus_MouseLeftButtonDown;
                                    UDrive.pbStatus.MouseLeftButtonDown += pbStatus_MouseLeftButtonDown;
                                    UDrive.picIcon.MouseLeftButtonUp += picIcon_MouseLeftButtonDown;
                                    UDrive.picIcon.MouseLeftButtonDown += picIcon_MouseLeftButtonDown;
                                    UDrive.rdbSelect.MouseLeftButtonUp += rdbSelect_MouseLeftButtonDown;
                                    UDrive.rdbSelect.MouseLeftButtonDown += rdbSelect_MouseLeftButtonDown;
                                    UDrive.picCheckBox.MouseLeftButtonUp += picCheckBox_MouseLeftButtonUp;
                                    UDrive.picCheckBox.MouseLeftButtonDown += picCheckBox_MouseLeftButtonUp;

                                    spDriveInfo.Children.Add(UDrive);

                                    // In removable mode, walks all tiles added so far and checks
                                    // only the one just added. After the outer loop, the last
                                    // removable drive in enumeration order is therefore the
                                    // selection.
                                    if (driveType == cEnums.AllDriveType.Removable.ToString())
                                    {
                                        try
                                        {
                                            foreach (UC_DriveInfo c in spDriveInfo.Children)
                                            {
                                                try
                                                {
                                                    // Tags are compared as object references. The new
                                                    // tile's parts and the tile itself hold the same
                                                    // d.Name string, so only that tile matches.
                                                    if (c.rdbSelect.Tag == UDrive.Tag)
                                                    {
                                                        c.rdbSelect.IsChecked = true;
                                                        c.picCheckBox.Source =
                                                            new BitmapImage(new Uri("\\Media\\icon_checkbox_checked.png",
                                                                UriKind.Relative));
                                                        cProgramVariableMethods.driveName = UDrive.Tag.ToString();
                                                        cProgramVariableMethods.SelectedDriveName = c.VolumeLabel + "(" + UDrive.Tag + ")";
                                                    }
                                                    else
                                                    {
                                                        c.rdbSelect.IsChecked = false;
                                                        c.picCheckBox.Source =
                                                            new BitmapImage(new Uri("\\Media\\icon_checkbox_unchecked.png",
                                                                UriKind.Relative));
                                                    }
                                                }
                                                catch (Exception) { }
                                            }
                                        }
                                        catch (Exception){}
                                    }

                                    UDrive = null;
                                    top = top + 98;
                                }
                        }
                    }
                }
                // The snapshot is released once the panel is built; it stays set if an exception
                // ends the method early.
                allDrives = null;
            }
            catch (Exception ex)
            {
                // A failure outside the inner catches, e.g. while clearing the panel, stops the
                // rebuild and leaves the tiles added so far.
                cUtils.WriteToFile("-->" + callingpath + ex);
            }
        }

        /// <summary>
        /// Calls f_CheckDriveType with the drive kind that matches UControlType.
        /// </summary>
        private void A1_LoadDrives()
        {
            try
            {
                // Drive UControlType values are mapped to DriveType enum names, because f_CheckDriveType
                // compares them with DriveType.ToString(), and partition mode passes "Partition". Any
                // other value, including an empty one, lists fixed drives.
                if (UControlType == "HardDisk")
                {
                    f_CheckDriveType("Fixed");
                }
                else if (UControlType == "CDDVD")
                {
                    f_CheckDriveType("CDRom");
                }
                else if (UControlType == "USB")
                {
                    f_CheckDriveType("Removable");
                }
                else if (UControlType == "Partition")
                {
                    f_CheckDriveType("Partition");
                }
                else
                {
                    f_CheckDriveType("Fixed");
                }
            }
            catch (Exception ex) { cUtils.WriteToFile("-->"+callingpath+ex.Message); }
        }

        /// <summary>
        /// A picked tile gives the device kind of the listed drives, as the pre-selection in
        /// f_CheckDriveType does; StartScanPR refuses CD-ROMs by it.
        /// </summary>
        private void f_SetSelectedDeviceType()
        {
            if (UControlType == cEnums.AllDriveType.CDRom.ToString())
            {
                cProgramVariableMethods.SelectedDeviceType = cEnums.DeviceType.CDROM;
            }
            else if (UControlType == cEnums.AllDriveType.Removable.ToString())
            {
                cProgramVariableMethods.SelectedDeviceType = cEnums.DeviceType.REMOVABLE;
            }
            else
            {
                // Any other UControlType, including an empty one, records a hard disk.
                cProgramVariableMethods.SelectedDeviceType = cEnums.DeviceType.HardDisk;
            }
        }

        /// <summary>
        /// Handles clicks on the tile body; sender is the UC_DriveInfo itself, because this handler
        /// is attached to the tile and not to its parts.
        /// </summary>
        private void fDriveInfoControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // If hiding the panel throws, the selection step is skipped and only the log entry
                // remains.
                MainWindow.MainWindowReference.f_hideLeftPanel();
                f_setDriveInfo(sender);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("-->" + callingpath + ex.Message);
            }
        }

        /// <summary>
        /// Checks every tile whose display name equals the sender's and unchecks all the others, so
        /// tiles with the same text are selected together. Each match rewrites driveName,
        /// SelectedDriveName, the device type and IndexDrive.
        /// </summary>
        private void f_setDriveInfo(object sender)
        {
            try
            {
                UC_DriveInfo d = (UC_DriveInfo)sender;

                foreach (UC_DriveInfo c in spDriveInfo.Children)
                {
                    // The per-tile try keeps one failing tile, for example a Convert.ToInt32
                    // error, from stopping the rest of the loop.
                    try
                    {
                        if (c.tbDriveName.Text == d.tbDriveName.Text)
                        {
                            c.rdbSelect.IsChecked = true;
                            c.picCheckBox.Source = new BitmapImage(new Uri("\\Media\\icon_checkbox_checked.png", UriKind.Relative));
                            // d.Tag is the drive name for drive tiles and "Partition" for
                            // partition tiles.
                            cProgramVariableMethods.driveName = d.Tag.ToString();
                            cProgramVariableMethods.SelectedDriveName = c.VolumeLabel + "(" + d.Tag.ToString() + ")";
                            f_SetSelectedDeviceType();

                            // For partitions the index comes straight from the tag set in
                            // f_CheckDriveType; drive tiles ask MainWindow to map the name, e.g.
                            // "D:\", to its index.
                            if ((string)c.Tag == "Partition")
                            {
                                cGlobal.IndexDrive = Convert.ToInt32(d.tbDriveName.Tag);
                            }
                            else
                            {
                                cGlobal.IndexDrive = Convert.ToInt32(MainWindow.MainWindowReference.f_GetDriveIndex(cProgramVariableMethods.driveName));
                            }
                        }
                        else
                        {
                            c.rdbSelect.IsChecked = false;
                            c.picCheckBox.Source = new BitmapImage(new Uri("\\Media\\icon_checkbox_unchecked.png", UriKind.Relative));
                        }
                    }
                    catch (Exception) { }
                }
                d = null;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("-->" + callingpath + ex.Message);
            }
        }

        /// <summary>
        /// Shared by the name and size text handlers. It matches each tile's name text against the
        /// sender's Text and takes the sender's Tag as driveName. Unlike f_setDriveInfo it has no
        /// per-tile catch, so one failure stops the loop and leaves later tiles as they were.
        /// </summary>
        private void f_setDriveInfoFromLabel(object sender)
        {
            try
            {
                TextBlock t = (TextBlock)sender;

                foreach (UC_DriveInfo c in spDriveInfo.Children)
                {
                    if (c.tbDriveName.Text == t.Text)
                    {
                        c.rdbSelect.IsChecked = true;
                        c.picCheckBox.Source = new BitmapImage(new Uri("\\Media\\icon_checkbox_checked.png", UriKind.Relative));
                        cProgramVariableMethods.driveName = t.Tag.ToString();
                        cProgramVariableMethods.SelectedDriveName = c.VolumeLabel + "(" + t.Tag + ")";
                        f_SetSelectedDeviceType();
                        cGlobal.IndexDrive = Convert.ToInt32(MainWindow.MainWindowReference.f_GetDriveIndex(cProgramVariableMethods.driveName));
                    }
                    else
                    {
                        c.rdbSelect.IsChecked = false;
                        c.picCheckBox.Source = new BitmapImage(new Uri("\\Media\\icon_checkbox_unchecked.png", UriKind.Relative));
                    }
                }
                t = null;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("-->" + callingpath + ex.Message);
            }
        }

        /// <summary>
        /// A click on the name text selects through f_setDriveInfoFromLabel after the left panel is
        /// hidden.
        /// </summary>
        private void tbDriveName_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                MainWindow.MainWindowReference.f_hideLeftPanel();

                f_setDriveInfoFromLabel(sender);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("-->" + callingpath + ex.Message);
            }
        }

        /// <summary>
        /// A click on the size text follows the same path as a click on the name text.
        /// </summary>
        private void tbTotalSpace_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                MainWindow.MainWindowReference.f_hideLeftPanel();

                f_setDriveInfoFromLabel(sender);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("-->" + callingpath + ex.Message);
            }
        }

        /// <summary>
        /// Matches tiles by Tag object reference. This relies on f_CheckDriveType having given
        /// every part of a tile the same Tag instance.
        /// </summary>
        private void pbStatus_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                MainWindow.MainWindowReference.f_hideLeftPanel();
                ProgressBar ProgressBar = (ProgressBar)sender;

                foreach (UC_DriveInfo c in spDriveInfo.Children)
                {
                    if (c.pbStatus.Tag == ProgressBar.Tag)
                    {
                        c.rdbSelect.IsChecked = true;
                        c.picCheckBox.Source = new BitmapImage(new Uri("\\Media\\icon_checkbox_checked.png", UriKind.Relative));
                        cProgramVariableMethods.driveName = ProgressBar.Tag.ToString();
                        cProgramVariableMethods.SelectedDriveName = c.VolumeLabel + "(" + ProgressBar.Tag + ")";
                        f_SetSelectedDeviceType();
                        cGlobal.IndexDrive = Convert.ToInt32(MainWindow.MainWindowReference.f_GetDriveIndex(cProgramVariableMethods.driveName));
                    }
                    else
                    {
                        c.rdbSelect.IsChecked = false;
                        c.picCheckBox.Source = new BitmapImage(new Uri("\\Media\\icon_checkbox_unchecked.png", UriKind.Relative));
                    }
                }
                ProgressBar = null;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("-->" + callingpath + ex.Message);
            }
        }

        /// <summary>
        /// Matches by icon Source reference. Every tile got its own BitmapImage, so only the
        /// clicked icon's tile matches, even though the picture files repeat.
        /// </summary>
        private void picIcon_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                MainWindow.MainWindowReference.f_hideLeftPanel();
                Image i = (Image)sender;

                foreach (UC_DriveInfo c in spDriveInfo.Children)
                {
                    if (c.picIcon.Source == i.Source)
                    {
                        c.rdbSelect.IsChecked = true;
                        c.picCheckBox.Source = new BitmapImage(new Uri("\\Media\\icon_checkbox_checked.png", UriKind.Relative));
                        cProgramVariableMethods.driveName = i.Tag.ToString();
                        cProgramVariableMethods.SelectedDriveName = c.VolumeLabel + "(" + i.Tag + ")";
                        f_SetSelectedDeviceType();
                        cGlobal.IndexDrive = Convert.ToInt32(MainWindow.MainWindowReference.f_GetDriveIndex(cProgramVariableMethods.driveName));
                    }
                    else
                    {
                        c.rdbSelect.IsChecked = false;
                        c.picCheckBox.Source = new BitmapImage(new Uri("\\Media\\icon_checkbox_unchecked.png", UriKind.Relative));
                    }
                }
                i = null;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("-->" + callingpath + ex.Message);
            }
        }

        /// <summary>
        /// Same selection steps as the progress bar handler, keyed on the radio button's Tag.
        /// </summary>
        private void rdbSelect_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                MainWindow.MainWindowReference.f_hideLeftPanel();
                RadioButton rb = (RadioButton)sender;

                foreach (UC_DriveInfo c in spDriveInfo.Children)
                {
                    if (c.rdbSelect.Tag == rb.Tag)
                    {
                        c.rdbSelect.IsChecked = true;
                        c.picCheckBox.Source = new BitmapImage(new Uri("\\Media\\icon_checkbox_checked.png", UriKind.Relative));
                        cProgramVariableMethods.driveName = rb.Tag.ToString();
                        cProgramVariableMethods.SelectedDriveName = c.VolumeLabel + "(" + rb.Tag + ")";
                        f_SetSelectedDeviceType();
                        cGlobal.IndexDrive = Convert.ToInt32(MainWindow.MainWindowReference.f_GetDriveIndex(cProgramVariableMethods.driveName));
                    }
                    else
                    {
                        c.rdbSelect.IsChecked = false;
                        c.picCheckBox.Source = new BitmapImage(new Uri("\\Media\\icon_checkbox_unchecked.png", UriKind.Relative));
                    }
                }
                rb = null;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("-->" + callingpath + ex.Message);
            }
        }

        /// <summary>
        /// Attached to both press and release in f_CheckDriveType; it finds the tile by the Tag of
        /// the check image.
        /// </summary>
        private void picCheckBox_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                MainWindow.MainWindowReference.f_hideLeftPanel();
                Image i = (Image)sender;

                foreach (UC_DriveInfo c in spDriveInfo.Children)
                {
                    if (c.picCheckBox.Tag == i.Tag)
                    {
                        c.rdbSelect.IsChecked = true;
                        // The checked picture replaces the clicked one, but the Tag stays on the
                        // Image element, so later matches still work.
                        c.picCheckBox.Source = new BitmapImage(new Uri("\\Media\\icon_checkbox_checked.png", UriKind.Relative));
                        cProgramVariableMethods.driveName = i.Tag.ToString();
                        cProgramVariableMethods.SelectedDriveName = c.VolumeLabel + "(" + i.Tag + ")";
                        f_SetSelectedDeviceType();
                        cGlobal.IndexDrive = Convert.ToInt32(MainWindow.MainWindowReference.f_GetDriveIndex(cProgramVariableMethods.driveName));
                    }
                    else
                    {
                        c.rdbSelect.IsChecked = false;
                        c.picCheckBox.Source = new BitmapImage(new Uri("\\Media\\icon_checkbox_unchecked.png", UriKind.Relative));
                    }
                }
                i = null;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("-->" + callingpath + ex.Message);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
