/*
 * Static state shared across scenes: the chosen level, character, health and time, the win flag,
 * per-character tables and color decoding.
 */
using UnityEngine;

	public class CharacterData
	{
		public static int currLevel;
		public static int currentHealth = 80;	
		public static int currCharacter;
		public static float currentTime = 60;
		public static bool levelWon;
		public static int[] unlocks = new int[]{ 2, 5, 8,7,4,3,6 };
		/// <summary>
		/// names, cols and stats each hold nine entries that line up by position.
		/// </summary>
		public static string[] names = new string[]{ "Bat Girl", "Batman", "Penguin", "Joker", "Riddler", "Catwoman", "Batman (the bat)", "TwoFace", "Bane" };
		public static int[] cols = new int[]{ 0xf0dc00, 0x666666, 0xd7f0, 0x8510c1, 0x218e12, 0xe215be, 0x2c2cca, 0xd47004, 0xd40404 };
		public static GameVehicle[] stats = new GameVehicle[]{ new GameVehicle{ Strength=5, Handling=7, Speed=9 }, new GameVehicle{ Strength=9, Handling=6, Speed=6 }, new GameVehicle{ Strength=5, Handling=10, Speed=6 }, new GameVehicle{ Strength=10, Handling=10, Speed=5 }, new GameVehicle{ Strength=6, Handling=5, Speed=10 }, new GameVehicle{ Strength=4, Handling=9, Speed=8 }, new GameVehicle{ Strength=10, Handling=5, Speed=10 }, new GameVehicle{ Strength=7, Handling=7, Speed=7 }, new GameVehicle{ Strength=10, Handling=6, Speed=5 } };
		public static Color IntToCol(int rgb){
			// Splits a 24-bit 0xRRGGBB value into channels. For example, 0xFF8000 gives red 1,
			// green 128/255 ≈ 0.502 and blue 0.
			int red = (rgb & 0xFF0000) >> 16;
			int green = (rgb & 0x00FF00) >> 8;
			int blue = rgb & 0x0000FF;
			return new Color(red/255f, green/255f, blue/255f);
		}

		public enum AwardType{LOCKED,award_bane,award_batgirl,award_batman,award_catwoman,award_clean_bill,award_first_hit,award_gotham_champ,award_joker,award_King,award_penguin,award_perfect_demo,award_rear_ended,award_riddler,award_the_bat,award_twoface,award_ultimate_destroyer};
	}
