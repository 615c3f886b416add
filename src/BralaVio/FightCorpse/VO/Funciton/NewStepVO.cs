/*
 * One tutorial step row as read from the protobuf step table; fields 1 to 13 are serialized, while
 * status is not and starts at 0.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Funciton
{
	/// <summary>
	/// NewStepVO
	/// </summary>
	[ProtoContract]
	public class NewStepVO
	{
		[ProtoMember(1)]
		public string key = string.Empty;	

		[ProtoMember(2)]
		public string message = string.Empty;	

		[ProtoMember(3)]
		public int handside;

		[ProtoMember(4)]
		public string keyObject = string.Empty;	
		
		[ProtoMember(5)]
		public string goPosition;

		[ProtoMember(6)]
		public int arrowRotation;

		[ProtoMember(7)]
		public string arrowPosition;

		[ProtoMember(8)]
		public string clickszie;

		[ProtoMember(9)]
		public int avatarpos;

		[ProtoMember(10)]
		public string messagepos;

		[ProtoMember(11)]
		public int clickfunction;

		[ProtoMember(12)]
		public int updatestep;

		[ProtoMember(13)]
		public int mask;

		/// <summary>
		/// 0 lets NewStepManager show the step; UpdateNewStep sets 1, after which checks and shows
		/// return false.
		/// </summary>
		public int status; // 0 没引导过，1引导过 -1不引导
	}
}
