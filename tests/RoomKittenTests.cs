using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class RoomKittenTests
{
	readonly ITestOutputHelper o;
	public RoomKittenTests(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Explore()
	{
		Play.Launch();
		Play.Input("tap kitten_tuto_001", "click _Tutorial valid_kitten", "wait 3");
		var k = GameSettingsScript.first_kitten;
		o.WriteLine(k.curr_state + " " + k.transform.position + " " + Camera.main.WorldToScreenPoint(k.kittenCallTransform.position));
		Play.Input("tap kitten(Clone)/call_collider");
		o.WriteLine(k.curr_state + " follow " + Camera.main.GetComponent<CameraFollowScript>().target);
		Play.Input("wait 1", "tap kitten(Clone)/call_collider");
		o.WriteLine(k.curr_state + " " + k.transform.position);
		Play.Input("wait 4");
		o.WriteLine(k.curr_state + " " + k.transform.position + " tut " + PlayerPrefs.GetInt("tutorial", 0));
	}
}
