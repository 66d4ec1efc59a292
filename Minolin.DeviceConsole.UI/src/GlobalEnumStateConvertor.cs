/*
 * Tests an enum value against a bit mask given as the converter parameter and returns a bool, for
 * enabling or showing controls by flag state; a shared instance is kept in StaticConvertor.
 */
using System;
using System.Windows.Data;

namespace Minolin.DeviceConsole.UI
{
    public class GlobalEnumStateConvertor : IValueConverter
    {

        public static GlobalEnumStateConvertor StaticConvertor { get; set; }

        static GlobalEnumStateConvertor()
        {
            StaticConvertor = new GlobalEnumStateConvertor();
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            //چک می کنیم معمولی باشد 
            if ((value!=null)&&(value.GetType().IsEnum))
            {
                // Only the low 16 bits of both numbers are examined; a null parameter converts to
                // 0 and so matches nothing in normal mode.
                long val = System.Convert.ToInt64(value);
                long Paramerter = System.Convert.ToInt64(parameter);
                long iCounter = 1;
                // Bit 0x8000 in the parameter switches to inverted mode, where the result is true
                // only when no other parameter bit is set in the value. With value 5 (binary 101),
                // parameter 4 returns true, 0x8004 returns false and 0x8002 returns true.
                if ((Paramerter & 0x8000) == 0x8000)
                {
                    // Clears the mode bit so it is not tested as a flag itself.
                    Paramerter = 0xFFFF7FFF & Paramerter;
                    for (int i = 0; i < 16; i++)
                    {
                        if (((val & iCounter) == iCounter)&& ((Paramerter & iCounter) == iCounter))
                        {
                            return false;
                        }
                        iCounter = iCounter << 1;
                    }
                    return true;
                }
                else
                {
                    // Normal mode: true as soon as any bit is set in both numbers.
                    for (int i = 0; i < 16; i++)
                    {
                        if ((val & iCounter) == iCounter && (Paramerter & iCounter) == iCounter)
                        {
                            return true;
                        }
                        iCounter = iCounter << 1;
                    }
                    return false;
                    // بیت پیش فرضی که تمام گزینه های فلگ برای اضافه شدن در آن باشند همان فرمت زیر است
                    //1000 0000 0000 0000
                }
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns the parameter unchanged, whatever the value.
            return parameter;
        }
    }

}
