/*
 * Checks the small helper classes on known numbers: byte and bit conversions, the enum mappings,
 * line geometry, GPS tags written into a JPEG, processor and disk figures compared with
 * /proc/cpuinfo and df, and a refused key. Each test builds its inputs itself, from fixed numbers
 * or temporary files, and checks the results against hand-worked values or what the system
 * reports.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using FENNEVAN.MachineInfo;

namespace FENNEVAN.Tests {
    public class HelperTests {
        [Fact]
        public void BitwiseSplitsAndJoinsBytes() {
            // Eight binary digits with leading zeros: 5 is 00000101. 258 is 1×256 + 2, so the high
            // byte comes first as {1, 2}; the same bytes read low byte first make 1 + 2×256 = 513.
            Assert.Equal("00000101", Bitwise.Byte2BitsString(5));
            Assert.Equal(new byte[] { 1, 2 }, Bitwise.ConvertIntTo2MSBByte(258));
            Assert.Equal(258, Bitwise.ConvertMSBToInt(Bitwise.ConvertIntTo2MSBByte(258)));
            Assert.Equal(513, Bitwise.ConvertLSBToInt(new byte[] { 1, 2 }));
        }

        [Fact]
        public void EnumReadsNamesNumbersAndFrequencies() {
            // A name that matches no value and a number past the last one both give VeryPoor,
            // while 4 gives Good.
            Assert.Equal(Enum.Satisfaction.VeryGood, Enum.ToSatisfaction("Very Good"));
            Assert.Equal(Enum.Satisfaction.VeryPoor, Enum.ToSatisfaction("Great"));
            Assert.Equal(Enum.Satisfaction.Good, Enum.ToSatisfaction(4));
            Assert.Equal(Enum.Satisfaction.VeryPoor, Enum.ToSatisfaction(6));
            // EveryWeek converts to 1/7 and Working Days to 5/7, compared to ten decimal places;
            // going back, 0.2 gives EveryWeek, 3 gives EveryDay and a negative number Never.
            Assert.Equal(1.0 / 7, Enum.ConvertFrequency(Enum.Frequency.EveryWeek), 10);
            Assert.Equal(5.0 / 7, Enum.ConvertFrequency("Working Days"), 10);
            Assert.Equal(Enum.Frequency.EveryWeek, Enum.ToFrequency(0.2));
            Assert.Equal(Enum.Frequency.EveryDay, Enum.ToFrequency(3.0));
            Assert.Equal(Enum.Frequency.Never, Enum.ToFrequency(-1.0));
        }

        [Fact]
        public void PointIsOnTheLineThroughTwoOthers() {
            // (1,3) and (3,7) lie on y = 2x + 1, which passes through (2,5) but not (2,6); the
            // vertical line x = 4 holds (4,9) though it lies beyond both given points.
            Assert.True(new LinearEquation(new PointF(1, 3), new PointF(3, 7)).IsPointInALine(new PointF(2, 5)));
            Assert.False(new LinearEquation(new PointF(1, 3), new PointF(3, 7)).IsPointInALine(new PointF(2, 6)));
            Assert.True(new LinearEquation(new PointF(4, 0), new PointF(4, 2)).IsPointInALine(new PointF(4, 9)));
        }

        [Fact]
        public void LinearEquationSolvesSlopedVerticalAndHorizontalLines() {
            // The points (1,3) and (2,5) give y = 2x + 1, so GetX(5) is 2 and GetY(2) is 5.
            LinearEquation line = new LinearEquation(new Point(1, 3), new Point(2, 5));
            Assert.Equal(2, line.M);
            Assert.Equal(1, line.C);
            Assert.Equal(2, line.GetX(5));
            Assert.Equal(5, line.GetY(2));
            LinearEquation vertical = new LinearEquation(new PointF(4, 0), new PointF(4, 2));
            Assert.Equal(4, vertical.C);
            // For the vertical x = 4 the test expects GetY to give -1 and GetX to give 4 whatever
            // y is asked.
            Assert.Equal(-1, vertical.GetY(4));
            Assert.Equal(4, vertical.GetX(7));
            // y = x + 1 gives 6 at x = 5.
            Assert.Equal(6, new LinearEquation(new PointF(0, 1), new PointF(2, 3)).GetY(5));
            LinearEquation horizontal = new LinearEquation(new PointF(0, 3), new PointF(5, 3));
            Assert.Equal(0, horizontal.M);
            // A horizontal line's GetX gives -1.
            Assert.Equal(-1, horizontal.GetX(3));

            // y = 2x + 1 meets y = 3 at (1,3), whichever line is asked.
            Assert.Equal(new PointF(1, 3), line.CrossingPoint(horizontal));
            Assert.Equal(new PointF(1, 3), horizontal.CrossingPoint(line));
            // The line through (0,0) and (1,2) has the same slope, so the two never meet and an
            // empty PointF comes back.
            Assert.Equal(new PointF(), line.CrossingPoint(new LinearEquation(new PointF(0, 0), new PointF(1, 2))));
            // With the vertical x = 4, the crossing's y comes from the sloped line: 2·4 + 1 = 9.
            Assert.Equal(new PointF(4, 9), line.CrossingPoint(vertical));
            Assert.Equal(new PointF(4, 9), vertical.CrossingPoint(line));
            Assert.Equal(new PointF(4, 3), vertical.CrossingPoint(horizontal));
        }

        [Fact]
        public void LinearEquationComparesRangesBoxesAndSides() {
            LinearEquation line = new LinearEquation(new PointF(1, 3), new PointF(2, 5));
            Assert.True(line.IsYlineInRange(4, 6));
            Assert.False(line.IsYlineInRange(5, 7));
            Assert.False(line.IsYlineInRange(0, 3));
            Assert.False(new LinearEquation(new PointF(0, 3), new PointF(5, 3)).IsYlineInRange(0, 9));

            PointF p1 = new PointF(-1, -1), p2 = new PointF(6, 13);
            // The end (-1,-1) lies left of the box, so it moves along y = 2x + 1 to x = 0, y = 1;
            // the end (6,13) lies above it, so it moves to y = 10, x = (10 − 1) / 2 = 4.5.
            line.PointInBox(ref p1, ref p2, new RectangleF(0, 0, 10, 10));
            Assert.Equal(new PointF(0, 1), p1);
            Assert.Equal(new PointF(4.5f, 10), p2);

            // A slope-1 line clamps like any sloped one, and a vertical one keeps its x.
            p1 = new PointF(-1, 0); p2 = new PointF(12, 13);
            // On y = x + 1 the far end (12,13) stops at y = 10, so x = 9.
            new LinearEquation(new PointF(0, 1), new PointF(2, 3)).PointInBox(ref p1, ref p2, new RectangleF(0, 0, 10, 10));
            Assert.Equal(new PointF(0, 1), p1);
            Assert.Equal(new PointF(9, 10), p2);
            LinearEquation vertical = new LinearEquation(new PointF(4, 0), new PointF(4, 2));
            p1 = new PointF(4, -5); p2 = new PointF(4, 20);
            vertical.PointInBox(ref p1, ref p2, new RectangleF(0, 0, 10, 10));
            Assert.Equal(new PointF(4, 0), p1);
            Assert.Equal(new PointF(4, 10), p2);

            // At x = 0 the line y = 2x + 1 is at 1, so (0,0) below it counts as left and (0,5)
            // above it does not; for x = 4, points with a smaller x count as left.
            Assert.True(line.IsPointOnTheLeft(new PointF(0, 0)));
            Assert.False(line.IsPointOnTheLeft(new PointF(0, 5)));
            Assert.True(vertical.IsPointOnTheLeft(new PointF(1, 9)));
            Assert.False(vertical.IsPointOnTheLeft(new PointF(6, 1)));
        }

        [Fact]
        public void GPSExifInfoWritesTheGpsTags() {
            // The test puts exif.jpg in the application's startup folder, copying it from the
            // test's base folder when it is not there yet.
            string template = Path.Combine(Application.StartupPath, "exif.jpg");
            if (!File.Exists(template))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "exif.jpg"), template);
            string photo = Helpers.TempFile("photo.jpg");
            // A plain 8×8 JPEG is written and reopened; SetExif takes the Bitmap by ref.
            new Bitmap(8, 8).Save(photo, System.Drawing.Imaging.ImageFormat.Jpeg);
            Bitmap bitmap = new Bitmap(photo);

            new GPSExifInfo(13.75, 100.5, 370.25).SetExif(ref bitmap);

            // All seven EXIF GPS tags must be among the picture's properties: version, latitude
            // reference and value, longitude reference and value, image direction reference and
            // direction.
            Assert.Subset(bitmap.PropertyIdList.ToHashSet(), new[] { 0x0000, 0x0001, 0x0002, 0x0003, 0x0004, 0x0010, 0x0011 }.ToHashSet());
            // 13.75° is 13° 45′ 0″, stored as the rationals 13/1, 45/1, 0/1; likewise 100.5° is
            // 100° 30′ 0″.
            Assert.Equal(new[] { 13, 1, 45, 1, 0, 1 }, Rationals(bitmap, 0x0002));
            Assert.Equal(new[] { 100, 1, 30, 1, 0, 1 }, Rationals(bitmap, 0x0004));
            // The third value, 370.25, comes back in the image direction tag as 1025/100, that is
            // 10.25, one full turn of 360 less.
            Assert.Equal(new[] { 1025, 100 }, Rationals(bitmap, 0x0011));
            // The first byte of each reference tag spells N, E and T.
            Assert.Equal("NET", new string(new[] { 0x0001, 0x0003, 0x0010 }.Select(id => (char)bitmap.GetPropertyItem(id).Value[0]).ToArray()));

            // A southern, western place keeps its degrees and turns its references.
            new GPSExifInfo(-13.75, -100.5, 370.25).SetExif(ref bitmap);
            Assert.Equal(new[] { 13, 1, 45, 1, 0, 1 }, Rationals(bitmap, 0x0002));
            Assert.Equal(new[] { 100, 1, 30, 1, 0, 1 }, Rationals(bitmap, 0x0004));
            Assert.Equal("SWT", new string(new[] { 0x0001, 0x0003, 0x0010 }.Select(id => (char)bitmap.GetPropertyItem(id).Value[0]).ToArray()));
        }

        /// <summary>
        /// Splits the value into consecutive 4-byte integers, so each rational n/d reads as n, d.
        /// </summary>
        private static int[] Rationals(Bitmap bitmap, int id) {
            byte[] value = bitmap.GetPropertyItem(id).Value;
            return Enumerable.Range(0, value.Length / 4).Select(i => BitConverter.ToInt32(value, i * 4)).ToArray();
        }

        [Fact]
        public void CPUAgreesWithProcCpuinfo() {
            string[] lines = File.ReadAllLines("/proc/cpuinfo");
            // Counts distinct physical id lines, taking one package when cpuinfo lists none.
            int packages = Math.Max(1, lines.Where(l => l.StartsWith("physical id")).Distinct().Count());
            Assert.Equal(packages, CPU.CPUCount());
            string model = lines.FirstOrDefault(l => l.StartsWith("model name"));
            // The name is checked only when cpuinfo has a model name line.
            if (model != null)
                Assert.Equal(model.Substring(model.IndexOf(':') + 1).Trim(), CPU.GetCPUName()[0]);
            // Device ids run CPU0, CPU1 and on, one per package.
            Assert.Equal(Enumerable.Range(0, packages).Select(i => "CPU" + i), CPU.GetCPUDeviceID());
            Assert.Matches("^[0-9A-F]+$", CPU.GetCPUId()[0]);
            // Reading Installation twice must give the same value.
            Assert.Equal(Security.Keys.Installation, Security.Keys.Installation);
        }

        [Fact]
        public void DiskAgreesWithDf() {
            // With -B1, df prints bytes under a header line, so the second line holds the root
            // file system's size and then its available space.
            Process df = Process.Start(new ProcessStartInfo("df", "-B1 --output=size,avail /") { RedirectStandardOutput = true, UseShellExecute = false });
            double[] sizes = df.StandardOutput.ReadToEnd().Split('\n')[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(double.Parse).ToArray();
            Disk.Get('C');
            Assert.Equal(sizes[0], Disk.Diskspace());
            // Free space can change between df and this read, so 64 MB either way is allowed.
            Assert.InRange(Disk.FreeDiskspace(), sizes[1] - 64e6, sizes[1] + 64e6);
            // GB values are bytes over 2^30 = 1073741824; the percent is free over total, a
            // fraction not multiplied by 100.
            Assert.Equal(Disk.Diskspace() / 1073741824, Disk.DiskspaceGB());
            Assert.Equal(Disk.FreeDiskspace() / 1073741824, Disk.FreeDiskspaceGB());
            Assert.Equal(Disk.FreeDiskspace() / Disk.Diskspace(), Disk.PercentFreeDiskspace());
            // Any drive letter but C is refused.
            Assert.ThrowsAny<Exception>(() => Disk.Get('Q'));
        }

        [Fact]
        public void DiskSumsAFolderInGB() {
            string file = Helpers.TempFile("a.bin");
            Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(file), "sub"));
            // 1024 bytes in the folder plus 2048 in a subfolder make 3072, so the subfolder is
            // counted; the folder must hold nothing else.
            File.WriteAllBytes(file, new byte[1024]);
            File.WriteAllBytes(Path.Combine(Path.GetDirectoryName(file), "sub", "b.bin"), new byte[2048]);
            Assert.Equal(3072 / 1073741824.0, Disk.GetDirectorySizeGB(Path.GetDirectoryName(file)));
        }

        [Fact]
        public void KeysRefusesAKey() {
            // An arbitrary key is refused, and the error message says so.
            Assert.False(Security.Keys.IsValid("FENNEVAN", "user@sweet.example", "ANY-KEY"));
            Assert.Contains("Invalided Key", Security.Keys.ErrorMessage);
        }
    }
}
