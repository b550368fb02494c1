// Stand-in for CoreAnimation.CALayer: a layer that keeps its frame, look and sublayers; nothing is composited.
using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;

namespace CoreAnimation
{
	public class CALayer : NSObject
	{
		readonly List<CALayer> sublayers = new List<CALayer>();

		/// <summary>
		/// Kept exactly as set here, whereas Core Animation derives the frame from bounds, position
		/// and anchor point.
		/// </summary>
		public virtual CGRect Frame { get; set; }

		public virtual CGColor BackgroundColor { get; set; }

		public virtual CGColor BorderColor { get; set; }

		public virtual nfloat BorderWidth { get; set; }

		public virtual nfloat CornerRadius { get; set; }

		public virtual bool MasksToBounds { get; set; }

		CALayer superLayer;

		public virtual void AddSublayer(CALayer layer)
		{
			layer.RemoveFromSuperLayer();
			sublayers.Add(layer);
			layer.superLayer = this;
		}

		public virtual void RemoveFromSuperLayer()
		{
			superLayer?.sublayers.Remove(this);
			superLayer = null;
		}
	}
}
