// Stand-in for the Multiplex.Connect networking library's Player: only named as a parameter type of the match delegates.
namespace Multiplex.Connect
{
	public class Player
	{
	}
}
