/*
 * Writes save data in the binary layout that GameBinaryReader reads. Structs go out as raw floats
 * or bytes, field by field. Arrays and lists go out as an Int32 count and then their elements,
 * with -1 written in place of a null collection. Each array overload calls the single-element
 * Write for its items, so overload resolution picks the element format.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class GameBinaryWriter : BinaryWriter
{
	public int Version;

	public GameBinaryWriter (Stream stream): base(stream)
	{
	}
	public void Write(Vector3[] v){
		if (v == null) {
			Write (-1);
			return;
		}
		Write (v.Length);
		for(int i=0;i<v.Length;i++){
			Write(v[i]);
		}
	}

	public void Write(Vector2[] v){
		if (v == null) {
			Write (-1);
			return;
		}
		Write (v.Length);
		for(int i=0;i<v.Length;i++){
			Write(v[i]);
		}
	}

	public void Write(Color[] v){
		if (v == null) {
			Write (-1);
			return;
		}
		Write (v.Length);
		for(int i=0;i<v.Length;i++){
			Write(v[i]);
		}
	}
	
	public void Write(int[] v){
		if (v == null) {
			Write (-1);
			return;
		}
		Write (v.Length);
		for(int i=0;i<v.Length;i++){
			Write(v[i]);
		}
	}
	
	public void Write(float[] v){
		if (v == null) {
			Write (-1);
			return;
		}
		Write (v.Length);
		for(int i=0;i<v.Length;i++){
			Write(v[i]);
		}
	}
	
	public void Write(ushort[] v){
		if (v == null) {
			Write (-1);
			return;
		}
		Write (v.Length);
		for(int i=0;i<v.Length;i++){
			Write(v[i]);
		}
	}

	public void Write(Quaternion q){
		Write (q.x);
		Write (q.y);
		Write (q.z);
		Write (q.w);		
	}
	
	public void Write(Vector3 v){
		Write (v.x);
		Write (v.y);
		Write (v.z);
	}
	public void Write(Vector2 v){
		Write (v.x);
		Write (v.y);
	}

	/// <summary>
	/// A Color is written as four floats in r, g, b, a order.
	/// </summary>
	public void Write(Color c){
		Write (c.r);
		Write (c.g);
		Write (c.b);
		Write (c.a);
	}

	/// <summary>
	/// The order is xMin, yMin, width and height, not xMax and yMax.
	/// </summary>
	public void Write(Rect rc){
		Write (rc.xMin);
		Write (rc.yMin);
		Write (rc.width);
		Write (rc.height);
	}

	/// <summary>
	/// The outer array must be non-null. Each row goes through Write(int[]), so a null row becomes
	/// -1, as ReadInt32ArrayArray expects.
	/// </summary>
	public void Write(int[][] arr){
		Write (arr.Length);
		for(int i=0;i<arr.Length;i++){
			Write (arr[i]);
		}
	}
	
	/// <summary>
	/// The outer list and every inner list must be non-null, since their Count is written without a
	/// check.
	/// </summary>
	public void Write(List<List<Vector3>> arr){
		Write (arr.Count);
		for(int i=0;i<arr.Count;i++){
			Write(arr[i].Count);
			for(int t = 0;t<arr[i].Count;t++){
				Write(arr[i][t]);
			}
		}
	}

	public void Write(Color32[] colors)
	{
		if(colors==null){
			Write(-1);
		}else{
			Write(colors.Length);
			for(int i = 0;i<colors.Length;i++){
				Write(colors[i]);
			}
		}
	}
	
	/// <summary>
	/// Color32 channels are bytes, so each colour takes four single bytes rather than four floats.
	/// </summary>
	public void Write(Color32 color)
	{
		Write(color.r);
		Write(color.g);
		Write(color.b);
		Write(color.a);
	}

	public void Write(List<int> inventoryItems){
		if (inventoryItems == null) {
			Write(-1);
			return;
		}
		Write(inventoryItems.Count);
		for(int i = 0; i<inventoryItems.Count;i++){
			Write(inventoryItems[i]);
		}
	}
}
