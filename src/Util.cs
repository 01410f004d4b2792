using UnityEngine;
using System.Collections.Generic;
public static class Util
{
	// クローン対策
	public static void clearTransform( GameObject obj )
	{
		obj.transform.localPosition = new Vector3( 0, 0, 0 );
		obj.transform.localScale    = new Vector3( 1, 1, 1 );
		obj.transform.localRotation = Quaternion.identity;
	}
	
	/// <summary>
	/// v0からv1への角度を求める　左回りがマイナス -180 〜 180
	/// </summary>
	public static float calcAngle( Vector2 v0, Vector2 v1 )
	{
		//ベクトルの正規化
		v0.Normalize();
		v1.Normalize();
			
		// 内積から角度を求める
		float inner  = Vector2.Angle( v0 , v1 );		// 角度は正の値が得られる
		// The sign of the 2D cross product gives the turn direction: positive when v1 lies
		// counter-clockwise from v0. Example: v0 (1,0), v1 (0,1) gives cross 1 and +90.
		float cross = v0.x * v1.y - v0.y * v1.x;		// 外積計算
		// Mathf.Sign returns 1 for zero, so parallel and opposite vectors come back as 0 and +180,
		// never -180.
		inner *= Mathf.Sign( cross );					// 外積の正負符号で角度の正負を取得
		
		return inner;
	}
	/// <summary>
	/// v0からv1への角度を求める　左回りがマイナス -180 〜 180
	/// </summary>
	public static float calcAngleAndRotSpeed( Vector2 v0, Vector2 v1, float maxRotationSpeed )
	{
		//ベクトルの正規化
		v0.Normalize();
		v1.Normalize();
			
		// 内積から角度を求める
		float inner  = Vector2.Angle( v0, v1 );		// 角度は正の値が得られる
		// 最大値で止める
		inner = Mathf.Min( inner, maxRotationSpeed );
		// The angle is clamped before the sign is applied, so the result stays within plus or
		// minus maxRotationSpeed. Example: a 120 degree turn with a limit of 30 gives 30 or -30.
		float cross = v0.x * v1.y - v0.y * v1.x;		// 外積計算
		inner *= Mathf.Sign( cross );					// 外積の正負符号で角度の正負を取得
		
		return inner;
	}

	// 全オブジェクトの色変更
	public static void setColor( GameObject gO, Color col )
	{	
	    foreach(Renderer v in gO.GetComponentsInChildren<Renderer>()) 
		{
	        // Reading Renderer.material gives this renderer its own material instance, so the
	        // colour change does not reach shared materials.
	        if (v.material != null) 
			{
	            v.material.color = col;
	        }
	    }
	}

	// 全オブジェクトの表示可変更
	public static void setRenderer( GameObject gO, bool flag )
	{	
	    foreach(Renderer v in gO.GetComponentsInChildren<Renderer>()) 
		{
            v.enabled = flag;
	    }
	}
	
	// イベント設定
	public static void switchEvent( GameObject gO, bool flag )
	{
		// 型取得
		System.Type type = typeof(ITouchEvent);
		MonoBehaviour[] components = gO.GetComponentsInChildren<MonoBehaviour>();
		foreach (MonoBehaviour compornent in components) 
        {
			// Any MonoBehaviour implementing ITouchEvent is toggled, including ones on this object
			// itself, not only on its children.
			if( type.IsInstanceOfType( compornent ) )
			{
				((ITouchEvent)compornent).activeEvent = flag;
			}
        }
	}
	
	// アニメーション設定
	public static void switchAnimations( GameObject gO, bool flag )
	{
		Animation [] animations = gO.GetComponentsInChildren<Animation>();
		foreach (Animation compornent in animations) 
        {
            if( flag ) compornent.Play ();
			else compornent.Stop();
        }
	}

	public static void pauseAnimations( Animation aO, bool flag )
	{
		float speed = 1.0f;
		if( flag ) speed = 0.0f;
        // A speed of 0 freezes every state in place, and Sample applies the frozen pose in the
        // same frame, before the next update.
        foreach (AnimationState val in aO)
        {
            val.speed = speed;
        }
        aO.Sample();
	}

	// アニメーション設定
	public static void pauseAnimations( GameObject gO, bool flag )
	{
		Animation [] animations = gO.GetComponentsInChildren<Animation>();
		foreach (Animation compornent in animations) 
        {
			pauseAnimations( compornent, flag );
        }
	}
	
	// アニメーション設定
	public static void setSpeedAnimations( GameObject gO, float speed )
	{
		Animation [] animations = gO.GetComponentsInChildren<Animation>();
		foreach (Animation compornent in animations)
		{
			foreach (AnimationState val in compornent)
			{
				val.speed = speed;
			}
			compornent.Sample();
        }
	}
	
	// コンポーネント操作
	public static void switchCompornents( GameObject gO, bool flag )
	{
		MonoBehaviour [] compornents = gO.GetComponentsInChildren<MonoBehaviour>();
		foreach( MonoBehaviour compornent in compornents )
		{
			compornent.enabled = flag;
		}
	}

	public static void switchChildCompornents( GameObject gO, bool flag )
	{
		// Only direct children are walked, and switchCompornents then covers each child's whole
		// subtree. Components on gO itself are never changed.
		int max = gO.transform.GetChildCount();
		for( int i = 0; i < max; i++ )
		{
			Transform tr = gO.transform.GetChild(i);
			if( tr.gameObject != null )
			{
            	switchCompornents( tr.gameObject, flag );
			}
        }
	}
	
	/// <summary>
	/// Parse a CSV string into an array of strings, each string representing a row from the CSV with fields separated by commas ","
	/// </summary>
	public static string[] csvToList(string csv, out List<string[]> fields)
	{
		// Trim new lines from the start and end.
		csv = csv.Trim('\r', '\n');
		
		List<string> list = new List<string>();
		List<string> row = new List<string>();
		// Create fields list for output of csv fields
		fields = new List<string[]>();
		
		int length = csv.Length;
		string current;
		int markerBegin = 0;
		int markerEnd = 0;
		int index = 0;
		while (true)
		{
			// bypass indentations and spaces
			while ((index < length) && ((csv[index] == ' ') || (csv[index] == '\t'))) index++;

			// Better not compare strings but compare charactors ((csv[index] == "\"") is slow)
			if ((index < length) && (csv[index] == '"'))
			{
				// Skip , " "
				markerEnd = index;
				while(true)
				{
					markerEnd = csv.IndexOf('"', markerEnd + 1);
					// A missing closing quote is taken to be at the end of the text.
					if (markerEnd < 0)
					{
						csv += '"';
						length++;
						markerEnd = length - 1;
					}
					// A quote as the last character of the text always closes the field.
					if (markerEnd + 1 >= length) break; // end of text!!
					if (csv[markerEnd + 1] != '"') break; // Not double quote charactor
					markerEnd++; // skip double quote charactor
				}
				// Example: "a""b" keeps the outer quotes here. The lines below strip them and turn
				// the doubled quote into one, which gives a"b.
				current = csv.Substring(index, markerEnd - index + 1);
				// remove quote
				current = current.Substring(1, current.Length - 2) .Replace("\"\"", "\"");
				// skip single quote
				markerEnd++;
				
				// This field continues to the next "," or return
				while((markerEnd < length) && ((csv[markerEnd] != ',') && (csv[markerEnd] != '\n'))) markerEnd++;
			}
			else
			{
				// Normal field just seek the next comma or return
				markerBegin = index;
				markerEnd = index;
				while ((markerEnd < length) && ((csv[markerEnd] != ',') && (csv[markerEnd] != '\n'))) markerEnd++;
				current = csv.Substring(markerBegin, markerEnd - markerBegin);
				current = current.TrimEnd();
			}
			
			// Cut out the current field and move over the comma
			row.Add(current);
			
			// Add current row
			if ((markerEnd >= length) || (csv[markerEnd] == '\n'))
			{
				// Finish the row -- store the fields
				fields.Add(row.ToArray());
				// Return row to a normal string
				string joined = row[0];
				for (int i1 = 1; i1 < row.Count; i1++) joined += ("," + row[i1]);
				// add list
				list.Add(joined);
				
				// New row
				row = new List<string>();
				// The only exit from the loop. The last row is stored before returning, even when
				// it has no trailing newline.
				if (markerEnd >= length) return list.ToArray();
			}
			
			// Move index just before the next token, probably a comma!
			index = markerEnd + 1;
		}
	}
}
