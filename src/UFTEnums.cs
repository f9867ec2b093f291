/// <summary>
/// Atlas size options whose values equal their names, and texture states.
/// </summary>
public enum UFTAtlasSize
{
	_128 = 128,
	_256 = 256,
	_512 = 512,
	_1024 = 1024,
	_2048 = 2048,
	_4096 = 4096,
}

public enum UFTTextureState
{
	passive = 0,
	onDrag = 1,
	showBorder = 2,
	invalidPosition = 3,
}
