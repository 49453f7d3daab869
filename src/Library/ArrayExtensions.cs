/*
 * Extension methods for arrays: in-place rotation, random shuffling, and joining mapped elements
 * into one string without separators.
 */
using System;
using System.Linq;
using System.Text;

public static class ArrayExtensions
{
	public static void Rotate<T>(this T[] array, int rightShiftSize)
	{
		int cnt = 0;

		if(rightShiftSize < 0) {
			int length = array.Length;
			// Negative shifts rotate left: length 5 with a shift of -1 becomes 4, so [a,b,c,d,e]
			// turns into [b,c,d,e,a].
			rightShiftSize = length + rightShiftSize % length;
		} 
		else {
			rightShiftSize %= array.Length;
		}

		foreach(var val in array.Skip(array.Length - rightShiftSize).Concat(array.Take(array.Length - rightShiftSize)).ToArray()) {
			array[cnt] = val;
			cnt++;
		}
	}
	
	public static void Shuffle<T>(this T[] array, int switchCount = 99)
	{
		if(switchCount > 0 && array.Length < 2) {
			return;
		}
		for(var i = 0; i < switchCount; i++){
			var a = UnityEngine.Random.Range(0, array.Length);
			var b = UnityEngine.Random.Range(0, array.Length);
			// Equal indices are redrawn without counting, so exactly switchCount real swaps
			// happen.
			if(a == b) { 
				i--; 
			} 
			else {
				var tmp = array[a];
				array[a] = array[b];
				array[b] = tmp;
			}
		}
	}

    public static string JoinString<T>(this T[] array, Func<T, string> func) 
    {
        // The capacity is only a starting size; the builder grows as needed.
        var sb = new StringBuilder(array.Length);
        foreach (var t in array) sb.Append(func(t));
        return sb.ToString();
    }

    public static string JoinString<T>(this T[] array, Func<T, char> func) 
    {
        var sb = new StringBuilder(array.Length);
        foreach(var t in array) sb.Append(func(t));
        return sb.ToString();
    }
}
