/*
 * Three options: load no frame, one frame, or all frames first.
 */
using UnityEngine;
namespace zneGIF
{ 
	public enum LOAD_METHOD
	{
		NO_FRAME_AT_FIRST,
		ONE_FRAME_AT_FIRST,
		ALL_FRAME_AT_FIRST
	}
}
