/*
 * Holds three integer constants, MODEL_1 to MODEL_3, with the values 1, 2 and 3.
 */
using System;
using BrateLix.Local.Type;

namespace BrateLix.Local.Type
{
	public class FubenType
	{		
		public const int MODEL_1 = 1;
        public const int MODEL_2 = 2;
        public const int MODEL_3 = 3;
		public FubenType()
		{
		}
	}
}
