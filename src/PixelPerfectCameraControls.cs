/// <summary>
/// Camera fit and zoom mode options, each numbered from 0.
/// </summary>
public enum PixelPerfectFitType
{
	Retro,
	Smooth
	
}

public enum PixelPerfectZoomMode
{
	ConstantZoom,
	TargetHeight
	
}
