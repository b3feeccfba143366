using UnityEngine;

/// <summary>
/// Google Play achievements, unlocked through Unity's Social API under the achievement's name.
/// </summary>
public static class GoogleServiceScript
{
	public enum achievements { food, tree, lasersight, second_kitten, poop, ball_of_wool };

	public static void valid_achievement(achievements a){
		// 100 is a full unlock; the answer is not used.
		Social.ReportProgress(a.ToString(), 100.0, (bool success) => {});
	}
}
