/*
 * One country's name, short code and dial prefix, storable in a view Tag.
 */
using Java.Lang;

namespace Com.Evmetia.Ims.Screens.Authorization {
    public class CountryItem : Java.Lang.Object {
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string Dial { get; set; }
    }
}
