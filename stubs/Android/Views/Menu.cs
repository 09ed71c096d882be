// Part of the stand-in of Mono.Android (views): menus (IMenu, IMenuItem, IContextMenu), a plain
// Menu the host creates for options and context menus, and MenuInflater, which fills a menu from
// the app's Resources/menu/NAME.xml.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Android.Content;

namespace Android.Views
{
	/// <summary>
	/// Menus keep their items in memory lists. MenuInflater reads a menu XML file and adds each
	/// item through IMenu.Add, passing the enclosing group's id down to nested items.
	/// </summary>
	public interface IMenuItem
	{
		int ItemId { get; }
		int GroupId { get; }
		string Title { get; }
		bool IsVisible { get; }
		bool IsEnabled { get; }
		View ActionView { get; }
		IMenuItem SetActionView(View view);
		IMenuItem SetActionView(int resId);
		void SetShowAsAction(ShowAsAction actionEnum);
		IMenuItem SetVisible(bool visible);
		IMenuItem SetEnabled(bool enabled);
		IMenuItem SetTitle(string title);
	}

	public interface IMenu
	{
		IMenuItem Add(int titleRes);
		IMenuItem Add(string title);
		IMenuItem Add(int groupId, int itemId, int order, string title);
		IMenuItem Add(int groupId, int itemId, int order, int titleRes);
		void RemoveItem(int id);
		IMenuItem FindItem(int id);
		IMenuItem GetItem(int index);
		int Size();
		void Clear();
	}

	public interface IContextMenuContextMenuInfo
	{
	}

	public interface IContextMenu : IMenu
	{
		IContextMenu SetHeaderView(View view);
	}

	public static class IContextMenuExtensions
	{
		/// <summary>
		/// Unlike Android, where any context menu takes a header title, only this stub's Menu takes
		/// it here, and any other IContextMenu comes back unchanged.
		/// </summary>
		public static IContextMenu SetHeaderTitle(this IContextMenu self, string title)
		{
			var menu = self as Menu;
			if (menu != null)
			{
				menu.HeaderTitle = title;
				return menu;
			}
			return self;
		}
	}

	public class MenuItem : Java.Lang.Object, IMenuItem
	{
		readonly Context _context;

		public MenuItem(Context context, int groupId, int itemId, int order, string title)
		{
			_context = context;
			GroupId = groupId;
			ItemId = itemId;
			Order = order;
			Title = title;
			IsVisible = true;
			IsEnabled = true;
		}

		public int ItemId { get; private set; }

		public int GroupId { get; private set; }

		public int Order { get; private set; }

		public string Title { get; private set; }

		public bool IsVisible { get; private set; }

		public bool IsEnabled { get; private set; }

		public View ActionView { get; private set; }

		public ShowAsAction ShowAsAction { get; private set; }

		public IMenuItem SetActionView(View view)
		{
			ActionView = view;
			return this;
		}

		public IMenuItem SetActionView(int resId)
		{
			ActionView = LayoutInflater.From(_context).Inflate(resId, null);
			return this;
		}

		public void SetShowAsAction(ShowAsAction actionEnum) { ShowAsAction = actionEnum; }

		public IMenuItem SetVisible(bool visible)
		{
			IsVisible = visible;
			return this;
		}

		public IMenuItem SetEnabled(bool enabled)
		{
			IsEnabled = enabled;
			return this;
		}

		public IMenuItem SetTitle(string title)
		{
			Title = title;
			return this;
		}


		public override string ToString() { return Title; }
	}

	/// <summary>An options or context menu: an ordered list of items.</summary>
	public class Menu : Java.Lang.Object, IContextMenu
	{
		readonly Context _context;
		readonly List<MenuItem> _items = new List<MenuItem>();

		public Menu(Context context) { _context = context; }

		public string HeaderTitle { get; set; }

		public View HeaderView { get; private set; }

		public IList<MenuItem> Items { get { return _items.ToArray(); } }

		public IMenuItem Add(int titleRes) { return Add(0, 0, 0, _context.Resources.GetString(titleRes)); }

		public IMenuItem Add(string title) { return Add(0, 0, 0, title); }

		public IMenuItem Add(int groupId, int itemId, int order, int titleRes) { return Add(groupId, itemId, order, _context.Resources.GetString(titleRes)); }

		/// <summary>
		/// Items are appended in call order and the order value is only stored, whereas Android
		/// places each item by its order.
		/// </summary>
		public IMenuItem Add(int groupId, int itemId, int order, string title)
		{
			var item = new MenuItem(_context, groupId, itemId, order, title);
			_items.Add(item);
			return item;
		}

		public void RemoveItem(int id) { _items.RemoveAll(i => i.ItemId == id); }

		public IMenuItem FindItem(int id) { return _items.FirstOrDefault(i => i.ItemId == id); }

		public IMenuItem GetItem(int index) { return _items[index]; }

		public int Size() { return _items.Count; }

		public void Clear() { _items.Clear(); }

		public IContextMenu SetHeaderView(View view)
		{
			HeaderView = view;
			return this;
		}
	}

	public class MenuInflater : Java.Lang.Object
	{
		readonly Context _context;

		public MenuInflater(Context context) { _context = context; }

		/// <summary>Adds the items of Resources/menu/NAME.xml (ids, titles, visibility) to the menu.</summary>
		public void Inflate(int menuRes, IMenu menu)
		{
			string name = AppResources.NameOf("Menu", menuRes);
			string path = name == null ? null : AppResources.FindFile("menu", name);
			if (path == null)
				throw new InflateException("menu resource #0x" + menuRes.ToString("x") + " (" + name + ") not found");
			var doc = new XmlDocument();
			doc.Load(path);
			AddItems(doc.DocumentElement, menu, 0);
		}

		/// <summary>
		/// Only id, title, orderInCategory, visible, enabled and actionLayout are read; a submenu
		/// nested in an item is skipped, where Android builds it.
		/// </summary>
		void AddItems(XmlElement parent, IMenu menu, int groupId)
		{
			foreach (XmlNode node in parent.ChildNodes)
			{
				var e = node as XmlElement;
				if (e == null)
					continue;
				var attrs = new XmlAttributeSet(e);
				if (e.Name == "group")
				{
					AddItems(e, menu, attrs.GetIdAttribute());
					continue;
				}
				if (e.Name != "item")
					continue;
				string title = attrs.GetAttributeValue(LayoutInflater.AndroidNs, "title") ?? "";
				int titleId = AppResources.Resolve(title);
				if (titleId != 0)
					title = _context.Resources.GetString(titleId);
				int order;
				int.TryParse(attrs.GetAttributeValue(LayoutInflater.AndroidNs, "orderInCategory"), out order);
				var item = menu.Add(groupId, attrs.GetIdAttribute(), order, title);
				if (attrs.GetAttributeValue(LayoutInflater.AndroidNs, "visible") == "false")
					item.SetVisible(false);
				if (attrs.GetAttributeValue(LayoutInflater.AndroidNs, "enabled") == "false")
					item.SetEnabled(false);
				string actionLayout = attrs.GetAttributeValue(null, "actionLayout");
				if (actionLayout != null && AppResources.Resolve(actionLayout) != 0)
					item.SetActionView(AppResources.Resolve(actionLayout));
			}
		}
	}
}
