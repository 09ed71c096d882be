// Part of the stand-in of Mono.Android (views): view animations (Android.Views.Animations) and
// property animators (Android.Animation). Nothing is drawn, so an animation only keeps time on the
// host's main looper: it starts on the next turn of the loop and ends after its duration, applying
// its final values then and raising its events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;

namespace Android.Views.Animations
{
	/// <summary>
	/// Each run bumps a counter that its two posted callbacks check, so a restart or cancel
	/// silently drops the older run's callbacks. Unlike Android, no frame between start and end is
	/// produced, so interpolated progress is only ever 0 or 1.
	/// </summary>
	public interface IInterpolator : Android.Animation.ITimeInterpolator
	{
	}

	public abstract class BaseInterpolator : Java.Lang.Object, IInterpolator
	{
		public virtual float GetInterpolation(float input) { return input; }
	}

	public class LinearInterpolator : BaseInterpolator
	{
	}

	public class AccelerateInterpolator : BaseInterpolator
	{
		public override float GetInterpolation(float input) { return input * input; }
	}

	public class OvershootInterpolator : BaseInterpolator
	{
		public override float GetInterpolation(float input)
		{
			float t = input - 1f;
			return t * t * (3f * t + 2f) + 1f;
		}
	}

	public enum Dimension
	{
		Absolute = 0,
		RelativeToSelf = 1,
		RelativeToParent = 2
	}

	public class Transformation : Java.Lang.Object
	{
		public Transformation()
		{
			Matrix = new Matrix();
			Alpha = 1f;
		}

		public Matrix Matrix { get; private set; }

		public float Alpha { get; set; }

		public void Clear()
		{
			Matrix.Reset();
			Alpha = 1f;
		}
	}

	public abstract class Animation : Java.Lang.Object
	{
		public interface IAnimationListener
		{
			void OnAnimationEnd(Animation animation);
			void OnAnimationRepeat(Animation animation);
			void OnAnimationStart(Animation animation);
		}

		public class AnimationStartEventArgs : EventArgs
		{
			public AnimationStartEventArgs(Animation animation) { Animation = animation; }
			public Animation Animation { get; private set; }
		}

		public class AnimationEndEventArgs : EventArgs
		{
			public AnimationEndEventArgs(Animation animation) { Animation = animation; }
			public Animation Animation { get; private set; }
		}

		public class AnimationRepeatEventArgs : EventArgs
		{
			public AnimationRepeatEventArgs(Animation animation) { Animation = animation; }
			public Animation Animation { get; private set; }
		}

		IAnimationListener _listener;
		int _run;

		protected Animation() { }

		public virtual long Duration { get; set; }

		public virtual long StartOffset { get; set; }

		public virtual bool FillAfter { get; set; }

		public virtual bool FillBefore { get; set; }

		public virtual IInterpolator Interpolator { get; set; }

		public virtual int RepeatCount { get; set; }

		public bool HasStarted { get; private set; }

		public bool HasEnded { get; private set; }

		public event EventHandler<AnimationStartEventArgs> AnimationStart;

		public event EventHandler<AnimationEndEventArgs> AnimationEnd;

		public event EventHandler<AnimationRepeatEventArgs> AnimationRepeat;

		public void SetAnimationListener(IAnimationListener listener) { _listener = listener; }

		public virtual void Initialize(int width, int height, int parentWidth, int parentHeight) { }

		protected virtual void ApplyTransformation(float interpolatedTime, Transformation t) { }

		internal void ApplyShared(float time, Transformation t) { ApplyTransformation(time, t); }

		internal void Apply(float time, Transformation t)
		{
			var interpolator = Interpolator;
			ApplyTransformation(interpolator != null ? interpolator.GetInterpolation(time) : time, t);
		}

		/// <summary>
		/// Android's Cancel reports the end to listeners of an animation that had started and not
		/// ended. Here it only drops the pending callbacks and marks the animation ended, raising
		/// no event.
		/// </summary>
		public virtual void Cancel()
		{
			_run++;
			HasEnded = true;
		}

		public void Reset()
		{
			HasStarted = false;
			HasEnded = false;
		}

		internal virtual long TotalDuration { get { return StartOffset + Duration; } }

		/// <summary>Runs the animation on a view (View.StartAnimation calls it).</summary>
		internal void RunOn(View view)
		{
			int run = ++_run;
			HasStarted = false;
			HasEnded = false;
			// The computed Transformation stays local and no view reads it, unlike Android, which
			// draws the view with it each frame. RepeatCount, FillBefore and FillAfter are never
			// read here, so nothing repeats and AnimationRepeat is never raised.
			var t = new Transformation();
			view.Post(() =>
			{
				if (run != _run)
					return;
				HasStarted = true;
				if (_listener != null)
					_listener.OnAnimationStart(this);
				var start = AnimationStart;
				if (start != null)
					start(this, new AnimationStartEventArgs(this));
				Initialize(view.Width, view.Height, view.Parent is View ? ((View)view.Parent).Width : 0, view.Parent is View ? ((View)view.Parent).Height : 0);
				Apply(0f, t);
			});
			view.PostDelayed(() =>
			{
				if (run != _run)
					return;
				Apply(1f, t);
				HasEnded = true;
				if (_listener != null)
					_listener.OnAnimationEnd(this);
				var end = AnimationEnd;
				if (end != null)
					end(this, new AnimationEndEventArgs(this));
			}, Math.Max(1, TotalDuration));
		}
	}

	public class AlphaAnimation : Animation
	{
		readonly float _from, _to;

		public AlphaAnimation(float fromAlpha, float toAlpha)
		{
			_from = fromAlpha;
			_to = toAlpha;
		}

		protected override void ApplyTransformation(float interpolatedTime, Transformation t)
		{
			t.Alpha = _from + (_to - _from) * interpolatedTime;
		}
	}

	public class TranslateAnimation : Animation
	{
		readonly Dimension _fromXType, _toXType, _fromYType, _toYType;
		readonly float _fromXValue, _toXValue, _fromYValue, _toYValue;
		float _fromX, _toX, _fromY, _toY;

		public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta)
			: this(Dimension.Absolute, fromXDelta, Dimension.Absolute, toXDelta, Dimension.Absolute, fromYDelta, Dimension.Absolute, toYDelta)
		{
		}

		public TranslateAnimation(Dimension fromXType, float fromXValue, Dimension toXType, float toXValue, Dimension fromYType, float fromYValue, Dimension toYType, float toYValue)
		{
			_fromXType = fromXType;
			_fromXValue = fromXValue;
			_toXType = toXType;
			_toXValue = toXValue;
			_fromYType = fromYType;
			_fromYValue = fromYValue;
			_toYType = toYType;
			_toYValue = toYValue;
		}

		static float Resolve(Dimension type, float value, int size, int parentSize)
		{
			switch (type)
			{
				case Dimension.RelativeToSelf:
					return value * size;
				case Dimension.RelativeToParent:
					return value * parentSize;
				default:
					return value;
			}
		}

		public override void Initialize(int width, int height, int parentWidth, int parentHeight)
		{
			_fromX = Resolve(_fromXType, _fromXValue, width, parentWidth);
			_toX = Resolve(_toXType, _toXValue, width, parentWidth);
			_fromY = Resolve(_fromYType, _fromYValue, height, parentHeight);
			_toY = Resolve(_toYType, _toYValue, height, parentHeight);
		}

		protected override void ApplyTransformation(float interpolatedTime, Transformation t)
		{
			t.Matrix.SetTranslate(_fromX + (_toX - _fromX) * interpolatedTime, _fromY + (_toY - _fromY) * interpolatedTime);
		}
	}

	public class AnimationSet : Animation
	{
		readonly List<Animation> _animations = new List<Animation>();
		readonly bool _shareInterpolator;

		public AnimationSet(bool shareInterpolator) { _shareInterpolator = shareInterpolator; }

		public IList<Animation> Animations { get { return _animations; } }

		public void AddAnimation(Animation a) { _animations.Add(a); }

		internal override long TotalDuration
		{
			get
			{
				long longest = _animations.Count == 0 ? 0 : _animations.Max(a => a.TotalDuration);
				return StartOffset + Math.Max(Duration, longest);
			}
		}

		public override void Initialize(int width, int height, int parentWidth, int parentHeight)
		{
			foreach (var a in _animations)
				a.Initialize(width, height, parentWidth, parentHeight);
		}

		protected override void ApplyTransformation(float interpolatedTime, Transformation t)
		{
			foreach (var a in _animations)
				if (_shareInterpolator)
					a.ApplyShared(interpolatedTime, t);
				else
					a.Apply(interpolatedTime, t);
		}
	}

	public class AnimationUtils : Java.Lang.Object
	{
		/// <summary>Reads Resources/anim/NAME.xml (set, alpha, translate with their durations); a missing file gives a 300 ms fade.</summary>
		public static Animation LoadAnimation(Context context, int id)
		{
			// A name with no anim file gives a 300 ms fade-out here, where Android throws a
			// resource-not-found exception.
			string name = AppResources.NameOf("Animation", id);
			string path = name == null ? null : AppResources.FindFile("anim", name);
			if (path == null)
				return new AlphaAnimation(1f, 0f) { Duration = 300 };
			var doc = new XmlDocument();
			doc.Load(path);
			return Read(doc.DocumentElement);
		}

		static Animation Read(XmlElement e)
		{
			var attrs = new XmlAttributeSet(e);
			Func<string, float> number = n =>
			{
				var v = attrs.GetAttributeValue(LayoutInflater.AndroidNs, n);
				float f;
				if (v == null)
					return 0f;
				bool percent = v.EndsWith("%") || v.EndsWith("%p");
				float.TryParse(v.TrimEnd('p', '%'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f);
				return percent ? f / 100f : f;
			};
			Animation a;
			switch (e.Name)
			{
				case "set":
					var set = new AnimationSet(attrs.GetAttributeValue(LayoutInflater.AndroidNs, "shareInterpolator") != "false");
					foreach (XmlNode child in e.ChildNodes)
						if (child is XmlElement)
							set.AddAnimation(Read((XmlElement)child));
					a = set;
					break;
				case "alpha":
					a = new AlphaAnimation(number("fromAlpha"), number("toAlpha"));
					break;
				case "translate":
					Func<string, Dimension> type = n =>
					{
						var v = attrs.GetAttributeValue(LayoutInflater.AndroidNs, n) ?? "";
						return v.EndsWith("%p") ? Dimension.RelativeToParent : v.EndsWith("%") ? Dimension.RelativeToSelf : Dimension.Absolute;
					};
					a = new TranslateAnimation(type("fromXDelta"), number("fromXDelta"), type("toXDelta"), number("toXDelta"), type("fromYDelta"), number("fromYDelta"), type("toYDelta"), number("toYDelta"));
					break;
				default:
					// Scale, rotate and any other element become a do-nothing alpha animation
					// here, though Android supports scale and rotate and throws on unknown names.
					// Interpolator and repeat attributes are not read either.
					a = new AlphaAnimation(1f, 1f);
					break;
			}
			a.Duration = (long)number("duration");
			a.StartOffset = (long)number("startOffset");
			a.FillAfter = attrs.GetAttributeValue(LayoutInflater.AndroidNs, "fillAfter") == "true";
			return a;
		}

		public static Animation MakeInChildBottomAnimation(Context c)
		{
			return new TranslateAnimation(Dimension.RelativeToSelf, 0f, Dimension.RelativeToSelf, 0f, Dimension.RelativeToSelf, 1f, Dimension.RelativeToSelf, 0f)
			{
				Duration = 300,
				Interpolator = new AccelerateInterpolator()
			};
		}
	}
}

namespace Android.Animation
{
	public interface ITimeInterpolator
	{
		float GetInterpolation(float input);
	}

	public abstract class Animator : Java.Lang.Object
	{
		static Handler _main;

		internal static Handler Main
		{
			get
			{
				if (_main == null || _main.Looper != Looper.MainLooper)
					_main = new Handler(Looper.MainLooper);
				return _main;
			}
		}

		int _run;

		public event EventHandler AnimationStart;

		public event EventHandler AnimationEnd;

		public event EventHandler AnimationCancel;

		public virtual long Duration { get; set; } = 300;

		public virtual long StartDelay { get; set; }

		public ITimeInterpolator Interpolator { get; private set; }

		public virtual void SetInterpolator(ITimeInterpolator value) { Interpolator = value; }

		public bool IsRunning { get; private set; }

		public bool IsStarted { get; private set; }

		/// <summary>Drops the event handlers.</summary>
		public void RemoveAllListeners()
		{
			AnimationStart = null;
			AnimationEnd = null;
			AnimationCancel = null;
		}

		internal virtual long TotalDuration { get { return StartDelay + Duration; } }

		public virtual void Start()
		{
			int run = ++_run;
			IsStarted = true;
			Main.Post(() =>
			{
				if (run != _run)
					return;
				IsRunning = true;
				var start = AnimationStart;
				if (start != null)
					start(this, EventArgs.Empty);
				OnStarted();
			});
			Main.PostDelayed(() =>
			{
				if (run != _run)
					return;
				Finish();
			}, Math.Max(1, TotalDuration));
		}

		internal void Finish()
		{
			OnFinished();
			IsRunning = false;
			IsStarted = false;
			var end = AnimationEnd;
			if (end != null)
				end(this, EventArgs.Empty);
		}

		internal virtual void OnStarted() { }

		/// <summary>Sets the end values.</summary>
		internal virtual void OnFinished() { }

		/// <summary>
		/// Finish applies the end values on cancel as well, whereas Android's cancel leaves the
		/// target at its current values and only End jumps to the end.
		/// </summary>
		public virtual void Cancel()
		{
			if (!IsStarted)
				return;
			_run++;
			var cancel = AnimationCancel;
			if (cancel != null)
				cancel(this, EventArgs.Empty);
			Finish();
		}

		public virtual void End()
		{
			if (!IsStarted)
				return;
			_run++;
			Finish();
		}
	}

	public class ValueAnimator : Animator
	{
		public interface IAnimatorUpdateListener
		{
			void OnAnimationUpdate(ValueAnimator animation);
		}

		readonly List<IAnimatorUpdateListener> _updateListeners = new List<IAnimatorUpdateListener>();
		float[] _values = new float[0];

		public virtual void SetFloatValues(params float[] values) { _values = values ?? new float[0]; }

		internal float[] Values { get { return _values; } }

		public float AnimatedFraction { get; private set; }

		public ValueAnimator SetDuration(long duration)
		{
			Duration = duration;
			return this;
		}

		/// <summary>
		/// AnimatedFraction stays 0 until this sets it to 1, while Android's value changes every
		/// frame in between.
		/// </summary>
		internal override void OnFinished()
		{
			AnimatedFraction = 1f;
			foreach (var l in _updateListeners.ToArray())
				l.OnAnimationUpdate(this);
		}
	}

	public class PropertyValuesHolder : Java.Lang.Object
	{
		PropertyValuesHolder(string property, float[] values)
		{
			PropertyName = property;
			Values = values;
		}

		public static PropertyValuesHolder OfFloat(string propertyName, params float[] values) { return new PropertyValuesHolder(propertyName, values); }

		public string PropertyName { get; private set; }

		internal float[] Values { get; private set; }
	}

	public sealed class ObjectAnimator : ValueAnimator
	{
		Java.Lang.Object _target;
		PropertyValuesHolder[] _holders;

		public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values)
		{
			return OfPropertyValuesHolder(target, PropertyValuesHolder.OfFloat(propertyName, values));
		}

		public static ObjectAnimator OfPropertyValuesHolder(Java.Lang.Object target, params PropertyValuesHolder[] values)
		{
			return new ObjectAnimator { _target = target, _holders = values ?? new PropertyValuesHolder[0] };
		}

		public Java.Lang.Object Target { get { return _target; } set { _target = value; } }

		/// <summary>Sets each animated property (e.g. "translationY" is the TranslationY property) to its last value.</summary>
		internal override void OnFinished()
		{
			foreach (var h in _holders)
			{
				if (h.Values == null || h.Values.Length == 0 || _target == null || string.IsNullOrEmpty(h.PropertyName))
					continue;
				string name = char.ToUpperInvariant(h.PropertyName[0]) + h.PropertyName.Substring(1);
				var property = _target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
				if (property != null && property.CanWrite && property.PropertyType == typeof(float))
					property.SetValue(_target, h.Values[h.Values.Length - 1]);
				else
				{
					var setter = _target.GetType().GetMethod("Set" + name, new[] { typeof(float) });
					if (setter != null)
						setter.Invoke(_target, new object[] { h.Values[h.Values.Length - 1] });
				}
			}
			if (_holders.Length == 1)
				SetFloatValues(_holders[0].Values);
			base.OnFinished();
		}
	}

	public sealed class AnimatorSet : Animator
	{
		readonly List<Animator> _items = new List<Animator>();

		public void PlayTogether(params Animator[] items) { _items.AddRange(items); }

		public override void SetInterpolator(ITimeInterpolator value)
		{
			base.SetInterpolator(value);
			foreach (var a in _items)
				a.SetInterpolator(value);
		}

		public AnimatorSet SetDuration(long duration)
		{
			Duration = duration;
			foreach (var a in _items)
				a.Duration = duration;
			_durationSet = true;
			return this;
		}

		bool _durationSet;

		internal override long TotalDuration
		{
			get
			{
				long longest = _items.Count == 0 ? 0 : _items.Max(a => a.TotalDuration);
				return StartDelay + (_durationSet ? Math.Max(Duration, longest) : longest);
			}
		}

		public override void Start()
		{
			// Children start at once, so the set's StartDelay delays only its own end, while
			// Android's AnimatorSet waits that delay before starting its children.
			foreach (var a in _items)
				a.Start();
			base.Start();
		}

		public override void Cancel()
		{
			foreach (var a in _items)
				a.Cancel();
			base.Cancel();
		}
	}
}
