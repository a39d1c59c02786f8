/*
 * Holds the label that CustomBuilder.BuildName fills with a player's name.
 */
using UnityEngine;

public class AvatarFloatings : MonoBehaviour {
	
	public UILabel playerName;

}
