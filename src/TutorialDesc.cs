/*
 * Holds inspector-serialized tutorial data: a title and a list of named textures. Each texture has
 * a position, and its rotation, slice values and size default to zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class TutorialDesc : MonoBehaviour
{
	[Serializable]
	public class SubTextureInfo
	{
		public string textureName;

		public Vector3 texturePosition;
		public Vector3 textureRotate = Vector3.zero;

		public Vector4 sliceValue = Vector4.zero;
		public Vector2 textureSize = Vector2.zero;
	}

	public List<SubTextureInfo> subTextureNameList = new List<SubTextureInfo>();

	public string titile = string.Empty;
}
