/*
 * Global static flags and an environment number, shared by scripts through the class name.
 */
using UnityEngine;

public static class GameConstants {

	public static bool animalPicked=false ;
	public static int enviormentNo=1;
	public static bool soomlaInit=false;

}
