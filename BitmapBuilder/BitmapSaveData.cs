/*
 * Holds one serializable picture description in one of three forms and turns it back into a Bitmap
 * on demand: PNG bytes, a list of ARGB colors with a start angle, or a resource image name. Each
 * SetData overload clears all fields first, so after it at most one form is set. GetBitmap checks
 * the forms in the fixed order bytes, color list, resource name, and renders the color list
 * through BitmapGenerator. Clone returns an instance sharing no list or array with the source.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Linq;

namespace BitmapBuilder
{
    /// <summary>
    /// State lives only in public fields of plain serializable types: a list of ints, an int, a
    /// byte array and a string.
    /// </summary>
    [Serializable]
    public class BitmapSaveData
    {
        /// <summary>
        /// Резалт рисовать цветнеый круг
        /// </summary>
        public bool IsColorPie { get { return this.ColorListArgb != null && this.ColorListArgb.Count > 0; } }
        /// <summary>
        /// Результат рисовать битмап
        /// </summary>
        public bool IsBitmap { get { return this.Bitmap_Bytes != null && this.Bitmap_Bytes.Length > 0; } }

        /// <summary>
        /// Результат рисовать ресурс картинку
        /// </summary>
        public bool IsResourceImage { get { return !string.IsNullOrEmpty(this.ResourceImageName); } }

        /// <summary>
        /// Список цветные поля цветного круга 
        /// </summary>
        public List<int> ColorListArgb = null;
        /// <summary>
        /// Угол цветного круга
        /// </summary>
        public int Angle = 0;
        /// <summary>
        /// Результат битмап
        /// </summary>
        public byte[] Bitmap_Bytes = null;     
        /// <summary>
        /// Ресурс картинка
        /// </summary>
        public string ResourceImageName = null;
        /// <summary>
        /// Очистка всех данных
        /// </summary>
        public void ClearData()
        {
            // Resets every form so the Is properties all read false.
            this.Bitmap_Bytes = null;
            this.ResourceImageName = null;
            this.ColorListArgb = null;    
            this.Angle = 0;
        }

        /// <summary>
        /// Записываем в результат битмап
        /// </summary>
        /// <param name="bmp"></param>
        public void SetData(Bitmap bmp)
        {
            this.ClearData();
            if(bmp != null)
            {
                using (MemoryStream msBmp = new MemoryStream())
                {
                    // Stores the image encoded as PNG, whatever format the source bitmap had.
                    bmp.Save(msBmp, ImageFormat.Png);
                    this.Bitmap_Bytes = msBmp.ToArray();
                }
            }
        }
        /// <summary>
        /// Записываем в результат цветной круг
        /// </summary>
        /// <param name="clrList"></param>
        /// <param name="angle"></param>
        public void SetData(List<Color> clrList, int angle)
        {
            this.ClearData();
            // A null or empty list leaves the object cleared, so IsColorPie stays false and the
            // angle stays 0.
            if(clrList != null && clrList.Count>0)
            {
                this.ColorListArgb = new List<int>();
                foreach (var c in clrList) ColorListArgb.Add(c.ToArgb());                
                this.Angle = angle;
            }
        }
        /// <summary>
        /// Записываем в результат ресурс картинку
        /// </summary>
        /// <param name="imageName"></param>
        public void SetData(string imageName)
        {
            this.ClearData();           
            // A null or empty name leaves the object cleared, since IsResourceImage tests for
            // both.
            this.ResourceImageName = imageName;
        }

        /// <summary>
        /// Получить битмап
        /// </summary>
        /// <param name="Size">Размер битмапа (0-Default)</param>
        /// <returns></returns>
        public Bitmap GetBitmap(int Size = 0, BitmapGenerator.EShape ColorPieShape = BitmapGenerator.EShape.Circle)            
        {
            // When several forms are set through the public fields, the stored bytes win, then the
            // color list, then the resource name.
            if(this.IsBitmap)
            {
                // Битмап 
                using (MemoryStream msBmp = new MemoryStream(Bitmap_Bytes))
                {
                    // GDI+ keeps a stream-loaded Bitmap bound to its stream, so the image is
                    // copied into a new Bitmap before the stream is disposed at the end of the
                    // using block.
                    if (Size == 0)
                        using (Bitmap tmp = new Bitmap(msBmp))
                            return new Bitmap(tmp);
                    else
                        return BitmapCreator.ResizeImage(new Bitmap(msBmp), Size, Size);
                }
            }
            else if (this.IsColorPie)
            {
                // Цветной круг 
                var lst = new List<Color>();
                for(int i=0; i< ColorListArgb.Count; i++)
                    lst.Add(Color.FromArgb(ColorListArgb[i]));                

                // Size 0 draws the color pie at 32 pixels.
                if (Size == 0)
                    return BitmapGenerator.GenerateBitmap(ColorPieShape, 32, lst.ToArray(), Angle);
                else
                    return BitmapGenerator.GenerateBitmap(ColorPieShape, Size, lst.ToArray(), Angle);               
            }
            else if (this.IsResourceImage)
            {
                // Ресурс картинка
                return GetResourceBitmap(this.ResourceImageName, Size);
            }
            // Nothing set: returns null.
            return null;          
        }


        /// <summary>
        /// Получить пустой битмап заданного размера
        /// </summary>
        /// <param name="Size"></param>
        /// <returns></returns>
        public static Bitmap GetEmptyBitmap(int Size)
        {
            return new Bitmap(Size, Size);
        }
        /// <summary>
        /// Получить битмап из ресурсов, по имени битмапа
        /// </summary>
        /// <param name="ResourceImageName">Имя битмапа</param>
        /// <param name="Size">Если нужен масштаб (0-Default)</param>
        /// <returns></returns>
        public static Bitmap GetResourceBitmap(string ResourceImageName, int Size=0)
        {           
            // Looks the name up with the invariant culture, not the Culture property of Resources;
            // a missing name yields null.
            object o = Properties.Resources.ResourceManager.GetObject(ResourceImageName, System.Globalization.CultureInfo.InvariantCulture);
            // Any resource that is not exactly a Bitmap, such as a string or icon, also yields
            // null.
            if (o != null && o.GetType() == typeof(Bitmap))
            {
                // Size 0 returns the object exactly as the resource manager handed it out, with no
                // copy.
                if (Size == 0)
                    return (Bitmap)o;
                else
                    return BitmapCreator.ResizeImage( (Bitmap)o, Size, Size);
            }
            return null;
        }
        public BitmapSaveData Clone()
        {
            BitmapSaveData res = new BitmapSaveData();
            // Copies each stored value into a new list and a new array, so later edits to one
            // instance never show in the other.
            if (this.ColorListArgb != null)
            {
                res.ColorListArgb = new List<int>();
                for (int i = 0; i < ColorListArgb.Count; i++)
                    res.ColorListArgb.Add(ColorListArgb[i]);
            }

            res.Angle = this.Angle;

            if (this.Bitmap_Bytes != null)
            {
                res.Bitmap_Bytes = new byte[this.Bitmap_Bytes.Length];
                this.Bitmap_Bytes.CopyTo(res.Bitmap_Bytes, 0);
            }

            if (this.ResourceImageName != null)
                res.ResourceImageName = string.Copy(this.ResourceImageName);
            
            return res;
        }
    }
}
