/// <summary>
/// The store the game is published in: the key read from the banner config and the folder of the
/// banner images.
/// </summary>
public enum MarketName
{
	GooglePlay,
	AppStore
}
