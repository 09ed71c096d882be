/*
 * Enumerations for the material dialog widget: button action, gravity, list selection type and
 * light or dark theme.
 */
namespace Com.Evmetia.Ims.Screens.Widget.MaterialDialog
{
    public enum DialogAction
    {
        Positiv,
        Neutral,
        Negative
    }

    public enum GravityEnum
    {
        Start,
        Center,
        End
    }

    public enum ListType
    {
        Regular,
        Single,
        Multi
    }

    public enum Theme
    {
        Light,
        Dark
    }
}
