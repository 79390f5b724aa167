// Stand-in for the Unity engine's UI image: it holds its sprite and colour, and a new sprite is
// printed as something the player sees.
namespace UnityEngine.UI {

	public class Image : Behaviour {
		public Color color = Color.white;
		Sprite current;

		public Sprite sprite {
			get { return current; }
			set {
				if (value != current && !Engine.building)
					Engine.Log ("sprite " + Engine.Path (go) + " " + (value ? value.name : "none"));
				current = value;
			}
		}
	}
}
