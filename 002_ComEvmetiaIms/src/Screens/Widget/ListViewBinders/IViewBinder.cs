/*
 * Generic list-binding contracts: an element exposes an ID, an item pairs a view type with its
 * element, and a binder binds an element using settings derived from BaseBinderSettings.
 */
using Android.Views;


namespace Com.Evmetia.Ims.Screens.Widget.ListViewBinders
{
    public interface IViewBinderElement
    {
        int ID { get; }
    }

    public interface IViewBinderItem<T, TSettings>
        where T : IViewBinderElement
        where TSettings : BaseBinderSettings
    {
        int ViewType { get; }
        T BinderElement { get; }
    }

    public interface IViewBinder<T, TSettings>
        where T : IViewBinderElement
        where TSettings : BaseBinderSettings
    {
        void Bind(T binderElement, TSettings settings);
    }
}
