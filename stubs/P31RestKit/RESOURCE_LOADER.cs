// Stand-in for the P31RestKit library's RESOURCE_LOADER: only named as the element type of ResourceConfig's loader list.
namespace P31RestKit
{
	public enum RESOURCE_LOADER
	{
	}
}
