using System;
using System.Management;
using System.IO;

namespace FENNEVAN.MachineInfo {
    /// <summary>
    /// กำหนดว่าตัวแปรนี้เป็น Disk
    /// </summary>
    public class Disk {
        /// <summary>
        /// Shared by every static member, so Get must run before any size call and each call to Get
        /// replaces the drive the others report on.
        /// </summary>
        private static ManagementObject disk;
        /// <summary>
        /// คำสั่ง get ข้อมูล
        /// @ บอกว่าไม่ให้ escape ตัวอักษรใดๆ
        /// </summary>
        public static void Get(char drive) {
            // Builds a WMI object path such as win32_logicaldisk.deviceid='C:' from a single drive
            // letter.
            string s = @"win32_logicaldisk.deviceid='" + drive + @":'";
            disk = new ManagementObject(s);
            disk.Get();
        }
        /// <summary>
        /// คำสั่ง คำนวนสัดส่วนพื้นที่ว่าง
        /// </summary>
        public static double PercentFreeDiskspace() {
            // Returns a fraction from 0 to 1, not a percentage; 50 GB free of 200 GB gives 0.25.
            return FreeDiskspace() / Diskspace();
        }
        /// <summary>
        /// คำสั่ง พื้นที่ว่าง (ไบต์)
        /// </summary>
        public static double FreeDiskspace() {
            return Convert.ToDouble(disk["FreeSpace"]);
        }
        /// <summary>
        /// คำสั่ง ขนาดดิสก์ (ไบต์)
        /// </summary>
        public static double Diskspace() {
            return Convert.ToDouble(disk["Size"]);
        }
        /// <summary>
        /// คำสั่ง พื้นที่ว่าง (GB)
        /// </summary>
        public static double FreeDiskspaceGB() {
            // 1073741824 is 1024 cubed, so 536870912 bytes gives 0.5.
            return FreeDiskspace() / 1073741824.0;
        }
        /// <summary>
        /// คำสั่ง ขนาดดิสก์ (GB)
        /// </summary>
        public static double DiskspaceGB() {
            return Diskspace() / 1073741824.0;
        }
        /// <summary>
        /// คำสั่ง คำนวนขนาดของไดเรคทอรี่ (GB)
        /// </summary>
        public static double GetDirectorySizeGB(String path) {
            long b = 0;
            DirectoryInfo di = new DirectoryInfo(path);
            // Walks every subfolder, so one unreadable folder makes the whole call throw.
            FileInfo[] fiArr = di.GetFiles("*.*", System.IO.SearchOption.AllDirectories);
            foreach (FileInfo fi in fiArr) {
                b = b + fi.Length;
            }
            return Convert.ToDouble(b) / 1073741824.0;
        }
    }
}
