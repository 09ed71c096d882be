/*
 * Animates a pen bitmap drawing a dashed line as a typing indicator, driven by the states Idle,
 * Typing, NextLine, StopTyping and Erasing. Each Draw paints one frame for the current state and
 * then calls NextFrame, which advances currentStep. NextFrame then does one of three things: it
 * calls Invalidate for another frame, recurses to skip a step without drawing, or at step 49 posts
 * a delayed action that picks the next state. StartTyping, StopTyping and EraseTyping mostly set
 * request flags that these transitions consume, so a stop or erase takes effect only when a typing
 * line finishes.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Com.Evmetia.Ims.Utilities.LoggerUtils;
using Com.Evmetia.Ims.Utilities;

namespace Com.Evmetia.Ims.Widget
{
	public class TypingView :  View
	{
		private const int StartOverDelay = 100;
		private const int MoveToIdleStateDelay = 400;
		private const int PenRotationInErasingModeSteps = 10;
		private const float StopTypingDeltaAngle = 1.01f;
		private const float StepsCount = 50f;
		private const int IntervalsCount = 2;
		private const int RepeatCount = 5;
		private const int IntervalLength = 10;
		private const int Padding = 10;

		private float translateDelta = 2f;

		private  enum ViewState{
			Idle,
			Typing,
			StopTyping,
			Erasing,
			NextLine
		}

		private ViewState _currentState;

		private Bitmap _penBitmap;

		private Paint _textPaint, _drawingPaint, _clearPaint;

		private Path _drawingPath;

		private Matrix _drawingMatrix;

		private int currentStep;

		private float deltaAngle;

		private float totalAngle;

		private float pivotX, pivotY;

		private int stepPerInterval;

		private int textOffset;

		private float endTranslate;

		private float centerVerticalPadding;

		private bool init = false;

		private bool startTypingRequest = false, stopTypingRequest = false, eraseTypingRequest = false;

		private EvmeTiaLogger _logger;

		public TypingView (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr)
		{
			Init ();
		}

		public TypingView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
			Init ();
		}

		public TypingView (Context context) : base(context)
		{
			Init ();
		}

		private void Init ()
		{
			_logger = EvmetiaLoggerFactory.CreateLogger ("TypingView");
			SetLayerType (LayerType.Software, null);

			_penBitmap = BitmapFactory.DecodeResource (Resources, Resource.Drawable.pen);
			_drawingPaint = new Paint (PaintFlags.AntiAlias);
			_drawingPaint.FilterBitmap = true;
			_drawingPaint.Dither = true;
			_drawingMatrix = new Matrix ();

			_textPaint = new Paint (PaintFlags.AntiAlias);
			_textPaint.Color = Resources.GetColor (Resource.Color.typer_line);
			_textPaint.SetStyle (Paint.Style.Stroke);
			_textPaint.StrokeWidth = DimenUtils.GetDimenFloatValue (Context, Resource.Dimension.typer_text_path_width);
			// Dashes of 4 px drawn with 4 px gaps along the line under the pen.
			_textPaint.SetPathEffect (new DashPathEffect(new float[] { 4f, 4f }, 0));

			_drawingPath = new Path ();

			_clearPaint = new Paint ();
			_clearPaint.SetXfermode (new PorterDuffXfermode (PorterDuff.Mode.Clear));

			_currentState = ViewState.Idle;

			SetDefaults ();

			init = true;
		}

		private void SetDefaults ()
		{
			// Setting init makes the next Draw reset the pen translation and clear the canvas
			// before animating.
			init = true;
			currentStep = 0;
			textOffset = 0;
			totalAngle = 0;
			translateDelta = 2f;
			endTranslate = 10;
			stepPerInterval = 5;
			// -10 / 5 gives -2 degrees per step; NextFrame flips the sign every 5 steps, so the
			// pen wobbles through 10 degrees and back.
			deltaAngle = -10f / stepPerInterval;

		}

		protected override void OnLayout (bool changed, int left, int top, int right, int bottom)
		{
			base.OnLayout (changed, left, top, right, bottom);
			// Computed once, while still 0; for example, height 60 and pen height 40 give 10,
			// which centres the pen vertically at x = Padding.
			if (centerVerticalPadding == 0) {
				centerVerticalPadding = (Height - _penBitmap.Height) / 2;
				_drawingMatrix.SetTranslate (Padding, centerVerticalPadding);
			}
		}

		private void Type ()
		{
			SetDefaults ();
			startTypingRequest = false;
			pivotX = _penBitmap.Width / 2;
			pivotY = _penBitmap.Height / 2;
			_currentState = ViewState.Typing;

			Invalidate ();
		}

		public void StartTyping ()
		{
			_logger.D ("StartTyping currentState=" + _currentState);

			// From Idle, typing starts at once. During StopTyping or Erasing the start is queued
			// and runs when StopTyping returns to Idle. During Typing or NextLine the call only
			// cancels a pending stop.
			if (_currentState == ViewState.Idle) {
				Type ();
			}else
			if(_currentState != ViewState.Typing 
				&& _currentState != ViewState.NextLine){
				startTypingRequest = true;
			} else {
				stopTypingRequest = false;
			}
		}

		public void StopTyping ()
		{
			_logger.D ("StopTyping currentState="+_currentState+" eraseTypingRequest="+eraseTypingRequest);
			if (_currentState == ViewState.Typing || _currentState == ViewState.NextLine) {
				// A pending erase wins over a stop.
				if (!eraseTypingRequest) {
					stopTypingRequest = true;
				}
			}
		}

		public void EraseTyping ()
		{
			_logger.D ("EraseTyping currentState="+_currentState);
			if (_currentState == ViewState.Typing || _currentState == ViewState.NextLine) {
				// Erase replaces any pending stop; both are acted on when the current typing line
				// ends.
				stopTypingRequest = false;
				eraseTypingRequest = true;
			}
		}

		public override void Draw (Canvas canvas)
		{
			base.Draw (canvas);
			// A frame with init set (after SetDefaults) only resets the translation, clears the
			// canvas and requests the next frame; Idle draws nothing beyond the base view.
			if (init || _currentState == ViewState.Idle) {
				init = false;
				if (_currentState != ViewState.Idle) {
					_drawingMatrix.SetTranslate (Padding, centerVerticalPadding);
					ClearCanvas (canvas);
					Invalidate ();
				}
				return;
			}

			if (_currentState == ViewState.Typing) {
				_drawingPath.Reset ();
				// Every even step moves the pen 2 px right and lengthens the dashed line by 2; the
				// line runs from x = 20 to 10 plus textOffset.
				if (currentStep % 2 == 0) {
					_drawingMatrix.PostTranslate (translateDelta, 0);
					textOffset += 2;
					endTranslate += 2;
				}
				_drawingPath.MoveTo (Padding * 2, centerVerticalPadding + _penBitmap.Height);
				_drawingPath.LineTo (Padding * 2 + textOffset - Padding, centerVerticalPadding + _penBitmap.Height);

				canvas.DrawPath (_drawingPath, _textPaint);

				totalAngle += deltaAngle;
				_drawingMatrix.PreRotate (deltaAngle, pivotX, pivotY);
			} else if (_currentState == ViewState.NextLine) {
				// NextLine slides the pen back left by 4 px on each drawn frame.
				float delta = -2 * translateDelta;
				_drawingMatrix.PostTranslate (delta, 0);
				endTranslate += delta;
			} else if (_currentState == ViewState.StopTyping) {
				_drawingMatrix.PreRotate (deltaAngle, pivotX, pivotY);
			} else if (_currentState == ViewState.Erasing) {
				// The last typed path stays on screen until step 40 (50 minus Padding), then
				// disappears.
				if (currentStep < StepsCount - Padding) {
					canvas.DrawPath (_drawingPath, _textPaint);
				}
				if (currentStep < PenRotationInErasingModeSteps) {
					_drawingMatrix.PreRotate (deltaAngle, pivotX, pivotY);
				} else {
					// After the 10 rotation steps the pen moves 8 px per drawn frame: left during
					// steps 10–19 and 30–39, right otherwise, so it swings to and fro.
					var direction = ((currentStep >= PenRotationInErasingModeSteps && currentStep < PenRotationInErasingModeSteps * 2) 
						|| (currentStep >= (StepsCount - PenRotationInErasingModeSteps * 2) && currentStep < StepsCount - Padding)) ? -1 : 1;
					var deltaLocal = direction * 8 * translateDelta;
					_drawingMatrix.PostTranslate (deltaLocal, 0);
				}
			}

			canvas.DrawBitmap (_penBitmap, _drawingMatrix, _drawingPaint);

			NextFrame ();

		}

		public void NextFrame ()
		{
			// Past step 50 the counter resets and no frame is requested, so the animation pauses
			// until a posted action invalidates.
			if (currentStep > StepsCount) {
				currentStep = 0;
				return;
			}
			currentStep++;

			if (_currentState == ViewState.Typing) {
				Invalidate ();
				if (currentStep % stepPerInterval == 0) {
					deltaAngle = -deltaAngle;
				}
				// After a 100 ms delay the line either restarts through NextLine or switches to
				// Erasing or StopTyping when requested, with erase checked first.
				if (currentStep == StepsCount - 1) {
					Action startNewLineAction = () => {
						if (_currentState == ViewState.Typing && !stopTypingRequest && !eraseTypingRequest) {
							currentStep = 0;
							_currentState = ViewState.NextLine;
							Invalidate ();

						} else if (eraseTypingRequest) {
							eraseTypingRequest = false;
							_currentState = ViewState.Erasing;
							pivotX = Padding;
							pivotY = _penBitmap.Height / 2;
							translateDelta = 1f;
							currentStep = 0;
							deltaAngle = 0;
							Invalidate ();

						} else if (stopTypingRequest) {
							stopTypingRequest = false;
							_currentState = ViewState.StopTyping;
							currentStep = 0;
							deltaAngle = 0;
							pivotX = Padding;
							pivotY = _penBitmap.Height;
							Invalidate ();
						} else {
							if (_currentState == ViewState.Idle) {
								Invalidate ();
							}
						}
					};
					PostDelayed (startNewLineAction, StartOverDelay );
				}
			} else if (_currentState == ViewState.NextLine) {
				if (currentStep == StepsCount - 1) {
					Type ();
				} else if (currentStep % IntervalLength == 0) {
					Invalidate ();
				} else {
					NextFrame ();
				}
			} else if (_currentState == ViewState.StopTyping) {
				// After 400 ms the view resets to Idle and runs any queued StartTyping.
				if (currentStep == StepsCount - 1) {
					Action startIdleStateOfTyperAction = () => {
						SetDefaults ();
						Invalidate ();
						_currentState = ViewState.Idle;
						if (startTypingRequest) {
							startTypingRequest = false;
							StartTyping ();
						}
					};
					PostDelayed (startIdleStateOfTyperAction, MoveToIdleStateDelay);
				} else if (currentStep % IntervalLength == 0) {
					// Each drawn stop frame tilts the pen by 1.01 degrees about the point
					// (Padding, pen height).
					deltaAngle = StopTypingDeltaAngle;
					Invalidate ();
				} else {
					NextFrame ();
				}
			} else if (_currentState == ViewState.Erasing) {
				if (currentStep == StepsCount - 1) {

					Action startStopTypingModeAction = () => {
						// start stoping mode
						eraseTypingRequest = false;
						stopTypingRequest = false;
						_currentState = ViewState.StopTyping;
						currentStep = 0;
						deltaAngle = 0;
						pivotX = _penBitmap.Width;
						pivotY = Padding;
						Invalidate ();
					};
					// Erasing hands over to StopTyping after 400 ms and clears both requests.
					PostDelayed (startStopTypingModeAction, MoveToIdleStateDelay);

				} else if (currentStep < PenRotationInErasingModeSteps) {
					// During steps 1–9 the pen turns by -20.2 degrees per frame, about -182
					// degrees in total, before the swinging starts.
					deltaAngle = -20.2f;
					Invalidate ();
				} else if (currentStep % 2 == 0) {
					Invalidate ();
				} else {
					NextFrame ();
				}
			}
		}

		private void ClearCanvas (Canvas canvas)
		{
			// Clear mode erases every pixel of the view rather than painting over it.
			canvas.DrawRect (0f, 0f, Width, Height, _clearPaint);
		}
	}


}
