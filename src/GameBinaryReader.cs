/*
 * Reads back the layout that GameBinaryWriter produces. Vectors and quaternions are runs of floats
 * in x, y, z, w order. Arrays and lists are an Int32 count followed by their elements. A count of
 * -1 stands for null. The saveMode and Version fields are only carried here for callers to
 * inspect.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class GameBinaryReader : BinaryReader
{
	public AdventureManager.SaveMode saveMode;
	public int Version;

	public GameBinaryReader (Stream stream): base(stream)
	{
	}

	public Vector4 ReadVector4()
	{
		Vector4 v = new Vector4 ();
		v.x = ReadSingle ();
		v.y = ReadSingle ();
		v.z = ReadSingle ();
		v.w = ReadSingle ();
		return v;
	}

	public Vector3 ReadVector3()
	{
		Vector3 v = new Vector3();
		v.x=ReadSingle();
		v.y=ReadSingle();
		v.z=ReadSingle();
		return v;
	}
	
	public Vector2 ReadVector2()
	{
		Vector2 v = new Vector2 ();
		v.x = ReadSingle ();
		v.y = ReadSingle ();
		return v;
	}

	/// <summary>
	/// The four components are read as stored, with no normalisation.
	/// </summary>
	public Quaternion ReadQuaternion()
	{
		Quaternion v = new Quaternion ();
		v.x = ReadSingle ();
		v.y = ReadSingle ();
		v.z = ReadSingle ();
		v.w = ReadSingle ();
		return v;
	}

	/// <summary>
	/// A count of -1 gives null and 0 gives an empty array; any other negative count makes the
	/// array allocation throw.
	/// </summary>
	public int[] ReadInt32Array(){
		int len = ReadInt32 ();
		if (len == -1) {
			return null;
		}
		int [] out_array = new int[len];
		for(int i=0;i<out_array.Length;i++){
			out_array[i]= ReadInt32 ();
		}
		return out_array;
	}

	/// <summary>
	/// Each inner array carries its own count, so a -1 entry comes back as a null row.
	/// </summary>
	public int[][] ReadInt32ArrayArray(){
		int len = ReadInt32 ();
		if (len == -1) {
			return null;
		}
		int[][] array = new int[len][];
		for(int i=0;i<len;i++){
			array[i]=ReadInt32Array();
		}
		return array;
	}
	public ushort[] ReadUShortArray(){
		int len = ReadInt32 ();
		if (len == -1) {
			return null;
		}
		ushort [] out_array = new ushort[len];
		for(int i=0;i<out_array.Length;i++){
			out_array[i]= ReadUInt16 ();
		}
		return out_array;
	}

	public Vector4[] ReadVector4Array(){
		int length = ReadInt32 ();
		if (length == -1) {
			return null;
		}
		Vector4 [] out_array = new Vector4[length];
		for(int i=0;i<out_array.Length;i++){
			out_array[i]=ReadVector4();
		}
		return out_array;
	}

	public Vector3[] ReadVector3Array(){
		int length = ReadInt32 ();
		if (length == -1) {
			return null;
		}
		Vector3 [] out_array = new Vector3[length];
		for(int i=0;i<out_array.Length;i++){
			out_array[i]=ReadVector3();
		}
		return out_array;
	}

	public float[] ReadFloatArray(){
		int length = ReadInt32 ();
		if (length == -1) {
			return null;
		}
		float [] out_array = new float[length];
		for(int i=0;i<out_array.Length;i++){
			out_array[i]=ReadSingle();
		}
		return out_array;
	}

	/// <summary>
	/// The count is of vectors, not floats: a count of 5 reads 15 floats, laid out x, y, z per
	/// vector.
	/// </summary>
	public float[] ReadVector3ArrayAsFloatArray(){
		int length = ReadInt32 ();
		if (length == -1) {
			return null;
		}
		float [] out_array = new float[length*3];
		for(int i=0;i<out_array.Length;i++){
			out_array[i]=ReadSingle();
		}
		return out_array;
	}

	/// <summary>
	/// A count of 4 reads 8 floats, laid out x, y per vector.
	/// </summary>
	public float[] ReadVector2ArrayAsFloatArray(){
		int length = ReadInt32 ();
		if (length == -1) {
			return null;
		}
		float [] out_array = new float[length*2];
		for(int i=0;i<out_array.Length;i++){
			out_array[i]=ReadSingle();
		}
		return out_array;
	}

	/// <summary>
	/// A count of 3 reads 12 floats, laid out x, y, z, w per vector.
	/// </summary>
	public float[] ReadVector4ArrayAsFloatArray(){
		int length = ReadInt32 ();
		if (length == -1) {
			return null;
		}
		float [] out_array = new float[length*4];
		for(int i=0;i<out_array.Length;i++){
			out_array[i]=ReadSingle();
		}
		return out_array;
	}

	public Vector2[] ReadVector2Array(){
		int length = ReadInt32 ();
		if (length == -1) {
			return null;
		}
		Vector2[] out_array = new Vector2[length];
		for(int i=0;i<length;i++){
			out_array[i]=ReadVector2();
		}
		return out_array;
	}

	public sbyte[] ReadSByteArray(){
		int length = ReadInt32 ();
		if (length == -1) {
			return null;
		}
		sbyte[] out_array = new sbyte[length];
		for(int i=0;i<out_array.Length;i++){
			out_array[i]=ReadSByte();
		}
		return out_array;
	}

	/// <summary>
	/// Unlike the other readers, this one treats any negative count as null, for both the outer
	/// array and each row. This matches the layout of the writer's List&lt;List&lt;Vector3&gt;&gt;
	/// overload.
	/// </summary>
	public Vector3[][] ReadVector3ArrayArray()
	{
		int length = ReadInt32 ();
		if(length<0){
			return null;
		}
		Vector3[][] out_array = new Vector3[length][];
		for(int i=0;i<length;i++){
			int length2 = ReadInt32 ();
			if(length2 < 0){
				out_array[i]=null;
			}else{
				out_array[i]=new Vector3[length2];
				for(int a =0 ; a<length2;a++){
					out_array[i][a]=ReadVector3 ();
				}
			}
		}
		return out_array;
	}

	/// <summary>
	/// This uses the same layout as the writer's List&lt;int&gt; overload, so a null list written
	/// as -1 comes back as null.
	/// </summary>
	public List<int> ReadListInt32(){
		int length = ReadInt32 ();
		if(length<0){
			return null;
		}
		List<int> out_array = new List<int>();
		for(int i=0;i<length;i++){
			out_array.Add( ReadInt32() );
		}
		return out_array;
	}
}
