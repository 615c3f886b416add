/*
 * Integer codes for acting types 0 to 10 and hit types 0 and 1, each constant equal to the number
 * in its name.
 */
namespace BralaVio.FightCorpse.Scene.Skill
{
	public class ActtingType
	{
		public const int TYPE0 = 0;
		public const int TYPE1 = 1;
		public const int TYPE2 = 2;
		public const int TYPE3 = 3;
		public const int TYPE4 = 4;
		public const int TYPE5 = 5;
		public const int TYPE6 = 6;
		public const int TYPE7 = 7;
		public const int TYPE8 = 8;
		public const int TYPE9 = 9;
		public const int TYPE10 = 10;
	}
	
	public class HitType
	{
		public const int TYPE0 = 0;
		public const int TYPE1 = 1;
	}
}
