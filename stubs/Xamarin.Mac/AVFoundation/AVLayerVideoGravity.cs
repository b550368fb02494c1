// Stand-in for AVFoundation.AVLayerVideoGravity: how video fills its layer.
namespace AVFoundation
{
	public enum AVLayerVideoGravity
	{
		ResizeAspect,
		ResizeAspectFill,
		Resize,
	}
}
