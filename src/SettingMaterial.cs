/*
 * Holds brightness, sampling distance, per-direction offsets and a material list;
 * ExecuteInEditMode lets it run in the editor too.
 */
using UnityEngine; 

[ExecuteInEditMode]
public class SettingMaterial : MonoBehaviour { 

	//要修改的参数 
	public float brightness = 2.78f;		//亮度 

	public float distance = 100.0f; 		//采样的距离 

	public Vector4 offset; 					//在上下左右4个方向上采样的偏移系数 

	public Material[] materials; 			//用来后处理的材质
} 
