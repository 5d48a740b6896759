/*
 * Turns a latitude, longitude and heading given in decimal degrees into EXIF GPS property items
 * and writes them onto a bitmap. The constructor converts the numbers once into rational byte
 * arrays. Each Property method then wraps one array or reference letter in a PropertyItem whose id
 * and type follow the EXIF GPS tags. PropertyItem has no public constructor, so every item starts
 * as a copy taken from the exif.jpg template beside the application and is then overwritten.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace FENNEVAN
{
    public class GPSExifInfo
    {
        private double decimalLatitude;
        private double decimalLongitude;
        private double decimalDirection;

        //Byte array of latitude and longitude
        private byte[] gradientLatitude;
        private byte[] gradientLongitude;
        private byte[] byteDirection;

        public GPSExifInfo(double latitude, double longitude, double direction)
        {
            decimalLatitude = latitude;
            decimalLongitude = longitude;
            decimalDirection = direction;
            gradientLatitude = ConvertToGradient(decimalLatitude);
            gradientLongitude = ConvertToGradient(decimalLongitude);
            byteDirection = ConvertToByte(direction);
        }

        /// <summary>
        /// Stores the heading as one EXIF rational in hundredths of a degree, wrapped to 0..359.99:
        /// the numerator sits in bytes 0 and 1, little-endian, over a denominator of 100. E.g. -90
        /// gives -9000, then 27000, i.e. 270.00; 370.5 gives 37050, then 1050, stored as bytes 26
        /// and 4.
        /// </summary>
        private byte[] ConvertToByte(double value)
        {
            value *= 100;
            int iValue = (int)value;
            iValue %= 36000;
            if (iValue < 0) iValue += 36000;
            byte[] b = new byte[8];
            b[0] = (byte)(iValue%256);
            b[1] = (byte)(iValue/256);
            b[4] = 100;
            return b;
        }

        /// <summary>
        /// Writes three rationals, degrees, minutes and seconds, each over 1 with the numerator in
        /// its low byte only. For example, 13.75 and -13.75 both become 13/1, 45/1, 0/1; the sign
        /// goes into the reference. Fractions of a second are dropped.
        /// </summary>
        private byte[] ConvertToGradient(double value)
        {
            byte[] b = new byte[24];
            double fValue = Math.Abs(value);
            // E.g. 100.5083 gives 30.498 minutes and 29.88 seconds, stored as 100, 30 and 29.
            double fMinute = ((fValue % 1) * 60);
            double fSecond = ((fMinute % 1) * 60);
            b[0] = (byte)((int)fValue);
            b[4] = 1;
            b[8] = (byte)((int)fMinute);
            b[12] = 1;
            b[16] = (byte)((int)fSecond);
            b[20] = 1;
            return b;
        }

        private PropertyItem CreatePropertyItem()
        {
            // Fails when the template is missing or carries no property items.
            using (Bitmap bitmap =  new Bitmap(System.IO.Path.Combine(Application.StartupPath, "exif.jpg")))
                return bitmap.PropertyItems[0];
        }

        /// <summary>
        /// Type 1 is bytes, 2 is ASCII text and 5 is unsigned rationals; len is the byte count of
        /// value.
        /// </summary>
        private PropertyItem NewPropertyItem(int id, short type, int len, byte[] value)
        {
            PropertyItem p = CreatePropertyItem();
            p.Id = id;
            p.Type = type;
            p.Len = len;
            p.Value = value;
            return p;
        }

        private PropertyItem PropertyVersion()
        {
            // GPS tag version 2.2.0.0.
            byte[] version = new byte[]{2, 2, 0, 0};
            return NewPropertyItem(0x0000, 1, 4, version);
        }

        private PropertyItem PropertyLatRef()
        {
            // A negative latitude lies south.
            byte[] latRef = new byte[]{(byte)(decimalLatitude < 0 ? 'S' : 'N'), 0};
            return NewPropertyItem(0x0001, 2, 2, latRef);
        }

        private PropertyItem PropertyLat()
        {
            // Three rationals of 8 bytes each, 24 in all.
            return NewPropertyItem(0x0002, 5, 24, gradientLatitude);
        }

        private PropertyItem PropertyLonRef()
        {
            // A negative longitude lies west.
            byte[] lonRef = new byte[]{(byte)(decimalLongitude < 0 ? 'W' : 'E'), 0};
            return NewPropertyItem(0x0003, 2, 2, lonRef);
        }

        private PropertyItem PropertyLon()
        {
            return NewPropertyItem(0x0004, 5, 24, gradientLongitude);
        }

        private PropertyItem PropertyDirecRef()
        {
            // 'T' marks the direction as relative to true north.
            byte[] direcRef = new byte[]{(byte)'T', 0};
            return NewPropertyItem(0x0010, 2, 2 ,direcRef);
        }

        private PropertyItem PropertyDirection()
        {
            return NewPropertyItem(0x0011, 5, 8, byteDirection);
        }

        //Set Exif Info of an image
        public void SetExif(ref Bitmap bitmap)
        {
            // Each property item is copied from a template bitmap that is disposed at once.
            bitmap.SetPropertyItem(PropertyVersion());
            bitmap.SetPropertyItem(PropertyLatRef());
            bitmap.SetPropertyItem(PropertyLat());
            bitmap.SetPropertyItem(PropertyLonRef());
            bitmap.SetPropertyItem(PropertyLon());
            bitmap.SetPropertyItem(PropertyDirecRef());
            bitmap.SetPropertyItem(PropertyDirection());
        }
    }
}
