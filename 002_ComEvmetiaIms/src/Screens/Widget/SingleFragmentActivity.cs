/*
 * Hosts one fragment in the root_container of activity_single_fragment, and subclasses supply that
 * fragment through OnCreatePane. On first creation, the intent's data URI and extras become the
 * fragment's arguments before it is added under Tag. After recreation, the fragment manager has
 * already restored the fragment, so it is only looked up by tag and no second copy is added.
 */
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Support.V4.App;
using Com.Evmetia.Ims.Screen.BaseComponents;

namespace Com.Evmetia.Ims.Screens.Widget
{
    public abstract class SingleFragmentActivity : SlidingFragmentActivity
    {
        protected const string Tag = "SingleFragmentActivity";

        public Fragment SingleFragment { get; private set; }

        protected abstract Fragment OnCreatePane();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_single_fragment);

            // An ExtraTitle string in the intent overrides the activity title.
            if (Intent.HasExtra(Intent.ExtraTitle))
            {
                Title = Intent.GetStringExtra(Intent.ExtraTitle);
            }

            if (savedInstanceState == null)
            {
                SingleFragment = OnCreatePane();
                SingleFragment.Arguments = ConvertIntentToArguments(Intent);

                SupportFragmentManager.BeginTransaction().Add(Resource.Id.root_container, SingleFragment, Tag).Commit();
            }
            else
            {
                SingleFragment = SupportFragmentManager.FindFragmentByTag(Tag);
            }
        }

        /// <summary>
        /// A null intent yields an empty bundle. Otherwise the data URI is stored under "_uri" and
        /// every extra is copied alongside it.
        /// </summary>
        private Bundle ConvertIntentToArguments(Intent intent)
        {
            var args = new Bundle();
            if (intent == null)
            {
                return args;
            }

            var uri = intent.Data;
            if (uri != null)
            {
                args.PutParcelable("_uri", uri);
            }

            var extras = intent.Extras;
            if (extras != null)
            {
                args.PutAll(intent.Extras);
            }
            
            return args;
        }
    }
}
