/*
 * Keeps the game's English texts in one static dictionary keyed by an integer id and hands them
 * out through get_string. The ids come in blocks rather than one run: 0 is the day word, 1 to 15
 * the tutorial bubbles, 20 and 21 the kitten choice, 26 the score, 27 to 30 the empty-item
 * notices, 31 and 32 the wake and replay questions, 33 to 65 the achievements, 67 the friends
 * notice, 90 to 124 the tasks and 143 to 145 the countdown units. Ids between the blocks, such as
 * 16 to 19, 66 or 125, have no text.
 */
using System.Collections.Generic;

/// <summary>
/// The game's English texts by id.
/// </summary>
public static class LanguageScript
{
	/// <summary>
	/// The collection initializer fills this once, when the class is first touched. Each entry goes
	/// through Add, so a repeated id would throw during type initialization, and every later use of
	/// LanguageScript would then fail too. The table is private and nothing shown writes to it
	/// afterwards.
	/// </summary>
	private static Dictionary<int, string> texts = new Dictionary<int, string> {
		{ 0, "Day" },

		// Tutorial bubbles, one per step (TutorialScript.next_step shows text step + 1).
		{ 1, "Double tap your kitten to call it to you." },
		{ 2, "Hold your finger on your kitten to pet it." },
		{ 3, "Tap the bars to see what your kitten needs." },
		{ 4, "Your kitten is hungry! Give it some kibble." },
		{ 5, "Now take your kitten to its litter box." },
		{ 6, "Play with a ball of wool to make your kitten happy." },
		{ 7, "Keep its fur clean: give your kitten a bath." },
		{ 8, "Take a picture of your kitten." },
		{ 9, "Your kitten is tired and goes to sleep." },
		{ 10, "Pinch to zoom in on your sleeping kitten." },
		{ 11, "Your kitten dreams while it sleeps. Open a dream and play!" },
		{ 12, "Use a potion to wake your kitten up." },
		{ 13, "Visit the shop to dress up your kitten." },
		{ 14, "Take good care of your kitten every day!" },
		{ 15, "Give your kitten a name." },

		// Kitten choice.
		{ 20, "Adopt this kitten?" },
		{ 21, "Choose your kitten." },

		{ 26, "Score" },

		// Empty notices.
		{ 27, "No kibble left! Buy more in the item shop." },
		{ 28, "No litter left! Buy more in the item shop." },
		{ 29, "No laser left! Buy one in the item shop." },
		{ 30, "No ball of wool left! Buy more in the item shop." },

		{ 31, "Wake your kitten up now?" },
		{ 32, "Play this dream again?" },

		// Achievements, in HFScript.list_hf order.
		{ 33, "Get a star in the kibble game" },
		{ 34, "Pet your kitten" },
		{ 35, "Get a star in the wool game" },
		{ 36, "Give your kitten a shower" },
		{ 37, "Take your kitten to its litter box" },
		{ 38, "Get a star in the laser game" },
		{ 39, "Play with the mirror" },
		{ 40, "Make your kitten fully happy" },
		{ 41, "Get a star in the litter game" },
		{ 42, "Get a star on the cat tree" },
		{ 43, "Reach day 10" },
		{ 44, "Wash your kitten until it shines" },
		{ 45, "Use all the soaps" },
		{ 46, "Buy a ball of wool" },
		{ 47, "Buy a laser" },
		{ 48, "Buy kibble" },
		{ 49, "Buy a litter box" },
		{ 50, "Buy an accessory" },
		{ 51, "Play a dream" },
		{ 52, "Get a high score in the run dream" },
		{ 53, "Get a high score in the snow dream" },
		{ 54, "Feed your kitten" },
		{ 55, "Take a picture of your kitten" },
		{ 56, "Use up all your lasers" },
		{ 57, "Get three stars in the wool game" },
		{ 58, "Get three stars in the laser game" },
		{ 59, "Get three stars in the litter game" },
		{ 60, "Get three stars in the kibble game" },
		{ 61, "Get three stars on the cat tree" },
		{ 62, "Make your kitten follow your finger" },
		{ 63, "Play the slot machine" },
		{ 64, "Share on Facebook" },
		{ 65, "Adopt a second kitten" },

		{ 67, "Ask your Facebook friends to wake your kitten up for free." },

		// Tasks, in TaskScript.list_task order.
		{ 90, "Get 1 star in the wool game" },
		{ 91, "Get 2 stars in the wool game" },
		{ 92, "Get 3 stars in the wool game" },
		{ 93, "Get 1 star in the laser game" },
		{ 94, "Get 2 stars in the laser game" },
		{ 95, "Get 3 stars in the laser game" },
		{ 96, "Get 1 star on the cat tree" },
		{ 97, "Get 2 stars on the cat tree" },
		{ 98, "Get 3 stars on the cat tree" },
		{ 99, "Get 1 star in the kibble game" },
		{ 100, "Get 2 stars in the kibble game" },
		{ 101, "Get 3 stars in the kibble game" },
		{ 102, "Get 1 star in the litter game" },
		{ 103, "Get 2 stars in the litter game" },
		{ 104, "Get 3 stars in the litter game" },
		{ 105, "Make your kitten fully happy" },
		{ 106, "Feed your kitten until it is full" },
		{ 107, "Fill your kitten's litter bar" },
		{ 108, "Make your kitten fully clean" },
		{ 109, "Visit the pet store" },
		{ 110, "Visit the outfit shop" },
		{ 111, "Buy kibble" },
		{ 112, "Buy a ball of wool" },
		{ 113, "Buy a laser" },
		{ 114, "Buy a litter box" },
		{ 115, "Buy a hat" },
		{ 116, "Spin the slot machine 12 times" },
		{ 117, "Pet your kitten" },
		{ 118, "Take a picture of your kitten" },
		{ 119, "Play with the mirror" },
		{ 120, "Play with the laser" },
		{ 121, "Score 10000 in the run dream" },
		{ 122, "Score 10000 in the snow dream" },
		{ 123, "Use all the soaps in the bath" },
		{ 124, "Play a dream" },

		// Time units of the sleep countdown.
		{ 143, "h" },
		{ 144, "min" },
		{ 145, "s" },
	};

	/// <summary>
	/// Looks the id up with the dictionary indexer, so an id with no entry, such as 16, throws
	/// KeyNotFoundException instead of giving null or an empty string.
	/// </summary>
	public static string get_string(int id){
		// For example, get_string(0) gives "Day", to which PanelLockScript.define_item adds a
		// space and the day, showing "Day 8".
		return texts[id];
	}
}
