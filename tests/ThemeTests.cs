using System.Drawing;
using System.Windows.Forms;
using JalnoVia;
using Xunit;

namespace Tests
{
    public class ThemeTests
    {
        [Fact]
        public void DarkThemeColoursAControlAndEveryColorTypeHasAColour()
        {
            Themes.SelectedTheme = Theme.Dark;
            try
            {
                var tb = new TextBox();
                Themes.SetControlColor(tb);
                Assert.Equal(Themes.GetColor(ColorType.ButtonBack), tb.BackColor);
                foreach (Theme theme in System.Enum.GetValues(typeof(Theme)))
                {
                    Themes.SelectedTheme = theme;
                    foreach (ColorType type in System.Enum.GetValues(typeof(ColorType)))
                        Themes.GetColor(type);
                }
            }
            finally { Themes.SelectedTheme = Theme.WindowsStandard; }
        }

        [Fact]
        public void ResourceImagesLoad()
        {
            Assert.NotNull(BitmapBuilder.BitmapSaveData.GetResourceBitmap("FUNC_PAN", 16));
            var clock = new lorleTix.Clock { ClockMode = lorleTix.Clock.EClockMode.Analog, Size = new Size(40, 40) };
            using (var bmp = new Bitmap(40, 40))
                clock.DrawToBitmap(bmp, new Rectangle(0, 0, 40, 40));
        }
    }
}
