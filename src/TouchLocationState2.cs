/*
 * Lists the four states a tracked touch point can be in.
 */
namespace Crocs_World_Construction_Kit
{
    enum TouchLocationState2
	{
		None,
		Pressed,
		Moved,
		Released
	};
}
