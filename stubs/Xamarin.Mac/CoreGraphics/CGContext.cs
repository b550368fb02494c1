// Stand-in for CoreGraphics.CGContext: a drawing destination. Nothing is painted; the current transform and
// the saved-state stack are kept, the other drawing calls do nothing.
using System;
using System.Collections.Generic;
using Foundation;
using ObjCRuntime;

namespace CoreGraphics
{
	public class CGContext : INativeObject, IDisposable
	{
		readonly Stack<CGAffineTransform> saved = new Stack<CGAffineTransform>();

		internal CGContext()
		{
		}

		public IntPtr Handle => IntPtr.Zero;

		/// <summary>The current transformation matrix.</summary>
		internal CGAffineTransform Ctm { get; private set; } = CGAffineTransform.MakeIdentity();

		public CGAffineTransform TextMatrix { get; set; } = CGAffineTransform.MakeIdentity();

		/// <summary>
		/// Pushes only the transform, whereas Core Graphics saves the whole graphics state,
		/// including clip, colours and line width.
		/// </summary>
		public void SaveState() => saved.Push(Ctm);

		public void RestoreState()
		{
			if (saved.Count > 0)
				Ctm = saved.Pop();
		}

		public void TranslateCTM(nfloat tx, nfloat ty) => Ctm = CGAffineTransform.Multiply(CGAffineTransform.MakeTranslation(tx, ty), Ctm);

		public void ScaleCTM(nfloat sx, nfloat sy) => Ctm = CGAffineTransform.Multiply(CGAffineTransform.MakeScale(sx, sy), Ctm);

		public void RotateCTM(nfloat angle) => Ctm = CGAffineTransform.Multiply(CGAffineTransform.MakeRotation(angle), Ctm);

		/// <summary>
		/// Empty here, like the calls below, whereas Core Graphics narrows the clip and paints
		/// fills and strokes.
		/// </summary>
		public void ClipToRect(CGRect rect)
		{
		}

		public void SetFillColor(CGColor color)
		{
		}

		public void FillRect(CGRect rect)
		{
		}

		public void FillPath()
		{
		}

		public void SetStrokeColor(CGColor color)
		{
		}

		public void SetLineWidth(nfloat w)
		{
		}

		public void SetLineDash(nfloat phase, nfloat[] lengths)
		{
		}

		public void AddRect(CGRect rect)
		{
		}

		public void StrokePath()
		{
		}

		public void MoveTo(nfloat x, nfloat y)
		{
		}

		public void AddArcToPoint(nfloat x1, nfloat y1, nfloat x2, nfloat y2, nfloat radius)
		{
		}

		public void ClosePath()
		{
		}

		public void BeginTransparencyLayer(NSDictionary auxiliaryInfo)
		{
		}

		public void EndTransparencyLayer()
		{
		}

		public void DrawLinearGradient(CGGradient gradient, CGPoint startPoint, CGPoint endPoint, CGGradientDrawingOptions options)
		{
		}

		public void Dispose()
		{
		}
	}
}
