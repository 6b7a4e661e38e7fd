/*
 * Loads a comma-separated text asset from Resources/TXT into a jagged string array, one row per
 * carriage-return-separated line. It then returns single cells as int, float or string, turning an
 * empty cell into -1 or a single space.
 */
using UnityEngine;

public class ReadTXT : MonoBehaviour {
	public string[][] array;

	// Use this for initialization
	public void InitArray(string fileName){
		TextAsset binAsset = Resources.Load("TXT/"+ fileName) as TextAsset;
		// Only '\r' splits rows, so with "\r\n" line endings every row after the first keeps a
		// leading '\n' in its first cell.
		string[] line = binAsset.text.Split('\r'); //读取每一行的内容 
		array = new string[line.Length][];
		for(int i=0; i < line.Length; i++){ 
			array[i] = line[i].Split(',');  //读取英文逗号
		} 
	}
	//得到整型数据
	public int GetInt(int i, int j){
		// Only an exactly empty cell maps to -1; any other non-numeric text makes int.Parse throw.
		if (array [i][j].Equals (string.Empty)) {
			return -1;
		} else {
			return int.Parse (array [i] [j]);
		}
	}
	//得到单精度浮点数据
	public float GetFloat(int i , int j){
		if (array [i][j].Equals (string.Empty)) {
			return -1;
		} else {
			return float.Parse (array [i] [j]);
		}
	}
	//得到字符串
	public string GetStr(int i , int j){
		if (array [i][j].Equals (string.Empty)) {
			return " ";
		} else {
			return array [i] [j];
		}
	}
	//在控制台输出某个单元格的数据

	public void PrintArray(int i , int j){
		print (i + "," + j + " : " + array [i][j]);
	}
	public int GetXlength(){
		return array.Length;
	}
	public int GetYlength(int x){
		return array [x].Length;
	}
}
