// Stand-in for CoreGraphics.CGAffineTransform: a 2D affine matrix (xx, yx, xy, yy, x0, y0) computed for real.
using System;

namespace CoreGraphics
{
	public struct CGAffineTransform
	{
		public nfloat xx;
		public nfloat yx;
		public nfloat xy;
		public nfloat yy;
		public nfloat x0;
		public nfloat y0;

		public CGAffineTransform(nfloat xx, nfloat yx, nfloat xy, nfloat yy, nfloat x0, nfloat y0)
		{
			this.xx = xx;
			this.yx = yx;
			this.xy = xy;
			this.yy = yy;
			this.x0 = x0;
			this.y0 = y0;
		}

		public static CGAffineTransform MakeIdentity() => new CGAffineTransform(1, 0, 0, 1, 0, 0);

		public static CGAffineTransform MakeTranslation(nfloat tx, nfloat ty) => new CGAffineTransform(1, 0, 0, 1, tx, ty);

		public static CGAffineTransform MakeScale(nfloat sx, nfloat sy) => new CGAffineTransform(sx, 0, 0, sy, 0, 0);

		public static CGAffineTransform MakeRotation(nfloat angle)
		{
			var c = (nfloat)Math.Cos(angle);
			var s = (nfloat)Math.Sin(angle);
			return new CGAffineTransform(c, s, -s, c, 0, 0);
		}

		/// <summary>Returns a then b (a point goes through a first).</summary>
		public static CGAffineTransform Multiply(CGAffineTransform a, CGAffineTransform b) =>
			new CGAffineTransform(
				a.xx * b.xx + a.yx * b.xy, a.xx * b.yx + a.yx * b.yy,
				a.xy * b.xx + a.yy * b.xy, a.xy * b.yx + a.yy * b.yy,
				a.x0 * b.xx + a.y0 * b.xy + b.x0, a.x0 * b.yx + a.y0 * b.yy + b.y0);

		/// <summary>Translates in this transform's space (the translation is applied before it).</summary>
		public void Translate(nfloat tx, nfloat ty) => this = Multiply(MakeTranslation(tx, ty), this);
	}
}
