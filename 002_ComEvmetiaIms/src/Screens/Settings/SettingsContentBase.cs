/*
 * Provides the shared frame for settings detail screens and the list machinery they use. A
 * subclass supplies an adapter and a title. The base inflates a RecyclerView, attaches that
 * adapter once the activity exists and sets the activity title. PreferenceContentAdapter turns
 * preference items into rows, picking a layout and view holder from each item's ViewType, and
 * binds every holder with the shared AccountSettings. Clicks on plain rows call the item's
 * ClickAction with its Key; clicks on switch rows toggle the boolean stored under that Key.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Com.Evmetia.Ims.UserSettings;

namespace Com.Evmetia.Ims.Screens.Settings
{
	abstract class SettingsContentBase : BaseFragment
	{
		/// <summary>
		/// Read from the application in OnCreate, so subclasses can use it in GetAdapter and in
		/// click actions.
		/// </summary>
		protected AccountSettings _settings;
		private RecyclerView _recyclerView;

		/// <summary>
		/// Called once, from OnActivityCreated; Refresh later notifies the adapter returned here.
		/// </summary>
		public abstract PreferenceContentAdapter GetAdapter();
		protected abstract string GetFragmentTitle();

		public override void OnAttach(Android.App.Activity activity)
		{
			base.OnAttach(activity);
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			_settings = EvmeTiaApplication.App.AccountSettings;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{			
			var view = inflater.Inflate(Resource.Layout.PreferenceContent, container, false);
			_recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recycler_view);
			_recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
			return _recyclerView;
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);
			_recyclerView.SetAdapter(GetAdapter());
			Activity.Title = GetFragmentTitle();
		}

		/// <summary>
		/// Rebinds every row, so checkbox rows read their values from AccountSettings again.
		/// </summary>
		protected void Refresh()
		{
			_recyclerView.GetAdapter().NotifyDataSetChanged();
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);									
		}
	}

	class PreferenceContentAdapter : RecyclerView.Adapter
	{
		private const int ViewTypesCount = 4;
		
		private Context _context;
		private IList<BasePreferenceItem> _items;

		private AccountSettings _settings;

		public PreferenceContentAdapter(Context context, IList<BasePreferenceItem> items)
		{
			_context = context;
			_items = items;
			_settings = EvmeTiaApplication.App.AccountSettings;
		}

		public BasePreferenceItem GetPreferenceItem(int position)
		{
			return _items[position];
		}

		public override int ItemCount
		{
			get { return _items.Count; }
		}

		/// <summary>
		/// OnCreateViewHolder receives this value and picks the layout and holder from it.
		/// </summary>
		public override int GetItemViewType(int position)
		{
			return _items[position].ViewType;
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = LayoutInflater.From(parent.Context).Inflate(GetViewLayoutId(viewType), parent, false);
			return CreateViewHolder(view, viewType);
		}

		/// <summary>
		/// Must cover the same four Type constants as CreateViewHolder. Any other value gives
		/// layout id 0 here and a null holder there.
		/// </summary>
		private int GetViewLayoutId(int itemViewType)
		{
			if (itemViewType == BasePreferenceItem.TypeHeader)
			{
				return Resource.Layout.SettingsContentItemTitle;
			}
			if (itemViewType == BasePreferenceItem.TypeSubItem)
			{
				return Resource.Layout.SettingsContentItem;
			}
			if (itemViewType == BasePreferenceItem.TypeCheckbox)
			{
				return Resource.Layout.SettingsContentItemWithCheckbox;
			}
			if (itemViewType == BasePreferenceItem.TypeSeparator)
			{
				return Resource.Layout.SettingsContentSeparator;
			}
			return 0;
		}

		private BasePreferenceViewHolder CreateViewHolder(View view, int itemViewType)
		{
			if (itemViewType == BasePreferenceItem.TypeHeader)
			{
				return new HeaderPreferenceViewHolder(view);
			}
			if (itemViewType == BasePreferenceItem.TypeSubItem)
			{
				return new PreferenceViewHolder(view);
			}
			if (itemViewType == BasePreferenceItem.TypeCheckbox)
			{
				return new CheckboxPreferenceViewHolder(view);
			}
			if (itemViewType == BasePreferenceItem.TypeSeparator)
			{
				return new SeparatorPreferenceViewHolder(view);
			}
			return null;
		}

		/// <summary>
		/// Every holder gets the same AccountSettings instance, which the adapter read when it was
		/// constructed.
		/// </summary>
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			((BasePreferenceViewHolder) holder).Bind(_items[position], _settings);
		}
	}

	/// <summary>
	/// Keeps the item last bound, because holders are reused across positions and click handlers
	/// must act on the current item.
	/// </summary>
	abstract class BasePreferenceViewHolder : RecyclerView.ViewHolder
	{
		protected AccountSettings _settings;
		protected BasePreferenceItem _item;

		public BasePreferenceViewHolder(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public BasePreferenceViewHolder(View itemView) : base(itemView)
		{
		}

		public virtual void Bind(BasePreferenceItem item, AccountSettings settings)
		{
			_settings = settings;
			_item = item;
		}
	}

	class SeparatorPreferenceViewHolder : BasePreferenceViewHolder
	{
		public SeparatorPreferenceViewHolder(View itemView) : base(itemView)
		{
		}

		public override void Bind(BasePreferenceItem item, AccountSettings settings)
		{
			base.Bind(item, settings);
		}
	}
	
	/// <summary>
	/// Shows only the item's Title; PreferenceViewHolder and CheckboxPreferenceViewHolder build on
	/// it.
	/// </summary>
	class HeaderPreferenceViewHolder : BasePreferenceViewHolder
	{
		public TextView Title { get; set; }

		public HeaderPreferenceViewHolder(View itemView) : base(itemView)
		{
			Title = (TextView)itemView.FindViewById(Resource.Id.title);
		}

		public override void Bind(BasePreferenceItem item, AccountSettings settings)
		{
			base.Bind(item, settings);
			Title.Text = item.Title;			
		}
	}
	
	class PreferenceViewHolder : HeaderPreferenceViewHolder, View.IOnClickListener
	{
		public TextView Summary { get; set; }

		public PreferenceViewHolder(View itemView) : base(itemView)
		{
			Summary = (TextView)itemView.FindViewById(Resource.Id.summary);
			itemView.SetOnClickListener(this);
		}

		/// <summary>
		/// Invokes the bound item's ClickAction with its Key. The cast requires a PreferenceItem,
		/// which holds for sub-item and checkbox rows.
		/// </summary>
		public virtual void OnClick(View v)
		{
			var item = (PreferenceItem) _item;
			if (item.ClickAction != null)
			{
				item.ClickAction(item.Key);
			}
		}

		public override void Bind(BasePreferenceItem item, AccountSettings settings)
		{
			base.Bind(item, settings);

			var preferenceItem = (PreferenceItem)item;
			// A null or empty summary is hidden with Gone, so the row collapses to the title
			// alone.
			if (string.IsNullOrEmpty(preferenceItem.Summary))
			{
				Summary.Visibility = ViewStates.Gone;				
			}
			else
			{
				Summary.Text = preferenceItem.Summary;							
				Summary.Visibility = ViewStates.Visible;
			}			
		}
	}

	/// <summary>
	/// A row whose switch mirrors a boolean setting stored under the item's Key, defaulting to
	/// the item's DefaultValue.
	/// </summary>
	class CheckboxPreferenceViewHolder : PreferenceViewHolder
	{
		public SwitchCompat Checkbox { get; set; }

		public CheckboxPreferenceViewHolder(View itemView)  : base(itemView)
		{
			Checkbox = itemView.FindViewById<SwitchCompat>(Resource.Id.checkbox);
			itemView.SetOnClickListener(this);
		}

		/// <summary>
		/// Stores the toggled value under the item's Key, then updates the switch. Unlike the base
		/// class, it does not call ClickAction.
		/// </summary>
		public override void OnClick(View v)
		{
			var newCheckedState = !Checkbox.Checked;
			_settings.SetValue(((ClickablePreferenceItem)_item).Key, newCheckedState, true);
			Checkbox.Checked = newCheckedState;
		}

		public override void Bind(BasePreferenceItem item, AccountSettings settings)
		{
			base.Bind(item, settings);
			var checkboxItem = (CheckboxPreferenceItem) item;
			// The shown state comes from AccountSettings and falls back to the item's
			// DefaultValue.
			Checkbox.Checked = settings.GetBooleanValue(checkboxItem.Key, checkboxItem.DefaultValue, true);
		}
	}

	abstract class BasePreferenceItem : Java.Lang.Object
	{
		/// <summary>
		/// ViewType values; they must match the branches in GetViewLayoutId and CreateViewHolder.
		/// </summary>
		public const int TypeHeader = 0;
		public const int TypeSubItem = 1;
		public const int TypeCheckbox = 2;
		public const int TypeSeparator = 3;

		public string Title { get; set; }

		public abstract int ViewType { get; }

		/// <summary>
		/// Header and separator items report false; every other item keeps true.
		/// </summary>
		public virtual bool Enabled
		{
			get { return true; }
		}
	}

	/// <summary>
	/// Items whose Key names the setting that a click acts on.
	/// </summary>
	abstract class ClickablePreferenceItem : BasePreferenceItem
	{
		public string Key { get; set; }
	}

	class SeparatorPreferenceItem : BasePreferenceItem
	{
		public override int ViewType
		{
			get { return TypeSeparator; }
		}

		public override bool Enabled
		{
			get { return false; }
		}
	}

	class HeaderPreferenceItem : BasePreferenceItem
	{
		public override int ViewType
		{
			get { return TypeHeader; }
		}

		public override bool Enabled
		{
			get { return false; }
		}
	}

	class PreferenceItem : ClickablePreferenceItem
	{
		public string Summary { get; set; }

		public override int ViewType
		{
			get { return TypeSubItem; }
		}

		public System.Action<string> ClickAction { get; set; }
	}

	/// <summary>
	/// Extends PreferenceItem, so the checkbox holder's casts and its title and summary binding
	/// still work.
	/// </summary>
	class CheckboxPreferenceItem : PreferenceItem
	{
		public bool DefaultValue { get; set; }

		public override int ViewType
		{
			get { return TypeCheckbox; }
		}		
	}	
}
