// Part of the stand-in of Mono.Android (host): Android.Database (cursors over rows in memory,
// content observers called through their handler).
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.OS;
using Android.Runtime;

namespace Android.Database
{
	public interface ICursor : IJavaObject, IDisposable
	{
		int Count { get; }
		int Position { get; }
		int ColumnCount { get; }
		bool IsClosed { get; }
		int GetColumnIndex(string columnName);
		bool MoveToFirst();
		bool MoveToNext();
		bool MoveToPosition(int position);
		bool IsNull(int columnIndex);
		string GetString(int columnIndex);
		int GetInt(int columnIndex);
		long GetLong(int columnIndex);
		double GetDouble(int columnIndex);
		float GetFloat(int columnIndex);
		void Close();
	}

	public class MatrixCursor : Java.Lang.Object, ICursor
	{
		readonly string[] columns;
		readonly List<object[]> rows = new List<object[]>();
		int position = -1;
		bool closed;

		public MatrixCursor(string[] columnNames)
		{
			columns = columnNames;
		}

		/// <summary>
		/// A row whose length differs from the column count is stored as given in this stub, unlike
		/// Android, which throws IllegalArgumentException.
		/// </summary>
		public void AddRow(object[] columnValues)
		{
			rows.Add(columnValues);
		}

		public int Count { get { return rows.Count; } }
		public int Position { get { return position; } }
		public int ColumnCount { get { return columns.Length; } }
		public bool IsClosed { get { return closed; } }
		public int GetColumnIndex(string columnName) { return Array.IndexOf(columns, columnName); }

		public bool MoveToPosition(int p)
		{
			if (p < 0) { position = -1; return false; }
			if (p >= rows.Count) { position = rows.Count; return false; }
			position = p;
			return true;
		}

		public bool MoveToFirst() { return MoveToPosition(0); }
		public bool MoveToNext() { return MoveToPosition(position + 1); }

		object Value(int column)
		{
			if (position < 0 || position >= rows.Count)
				throw new CursorIndexOutOfBoundsException("Index " + position + " requested, with a size of " + rows.Count);
			// A column index outside the row gives .NET's IndexOutOfRangeException here, unlike
			// Android, which throws CursorIndexOutOfBoundsException.
			return rows[position][column];
		}

		public bool IsNull(int columnIndex) { return Value(columnIndex) == null; }
		public string GetString(int columnIndex) { var v = Value(columnIndex); return v == null ? null : Convert.ToString(v, CultureInfo.InvariantCulture); }
		public long GetLong(int columnIndex) { var v = Value(columnIndex); return v == null ? 0 : Convert.ToInt64(v, CultureInfo.InvariantCulture); }
		public int GetInt(int columnIndex) { return (int)GetLong(columnIndex); }
		public double GetDouble(int columnIndex) { var v = Value(columnIndex); return v == null ? 0 : Convert.ToDouble(v, CultureInfo.InvariantCulture); }
		public float GetFloat(int columnIndex) { return (float)GetDouble(columnIndex); }
		public void Close() { closed = true; }
	}

	public class CursorIndexOutOfBoundsException : Java.Lang.IndexOutOfBoundsException
	{
		public CursorIndexOutOfBoundsException(string message) : base(message)
		{
		}
	}

	public abstract class ContentObserver : Java.Lang.Object
	{
		readonly Handler handler;

		protected ContentObserver(Handler handler)
		{
			this.handler = handler;
		}

		public virtual void OnChange(bool selfChange)
		{
		}

		/// <summary>Calls OnChange through the observer's handler, or directly without one.</summary>
		public void DispatchChange(bool selfChange)
		{
			if (handler == null)
				OnChange(selfChange);
			else
				handler.Post(() => OnChange(selfChange));
		}
	}
}
