/*
 * Turns an enemy's path nodes into a control-point array for Catmull-Rom curves and samples
 * positions on it. PathGenerator stores each point's position in x and y, and in z the time of the
 * segment that ends at that point. pts[0].z holds the total time, pts[1].z the loop start time,
 * and the last z is either -1 for a one-way path or the node index to loop back to. SimpleInterp
 * spreads a 0 to 1 parameter evenly over the segments, and FullInterp finds the point at an
 * absolute time. DeffInterp returns the movement over one time step, with the caller keeping the
 * section index and times between calls.
 */
using UnityEngine;

/// <summary>
/// スプラインユーティリティ
/// </summary>
public class SplineUtil
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public SplineUtil()
	{
	}

	/// <summary>
	/// 経路データの作成
	/// </summary>
	/// <param name="stageDB"></param>
	/// <param name="enemyParts"></param>
	/// <returns></returns>
	public static Vector3[] PathGenerator( StageDB stageDB, StageDB.EnemyParts enemyParts )
	{
		PathData pathParts					= enemyParts.path;
		if( pathParts == null || pathParts.pathNode.Count == 0 ){
			return null;
		}
		Vector3[]			results;
		int					cnt;
		// Segment i runs from point i+1 to point i+2 and needs points i and i+3 as neighbours, so
		// N nodes after the origin take N+3 slots; a loop adds one more slot for the return
		// segment.
		if( pathParts.loopFlag ){
			cnt								= pathParts.pathNode.Count + 3;
			results							= new Vector3[cnt + 1];
		}
		else{
			cnt								= pathParts.pathNode.Count + 3;
			results							= new Vector3[cnt];
		}
		
		// 点の設定
		float	totalTime					= 0.0f;				// 全体時間
		results[1]							= new Vector3( 0, 0, 0.0f );
		for( int i = 2;i < cnt-1;i++ ){
			if( enemyParts.tilt ){	// 90度湾曲のき場合対応
				results[i].x				= pathParts.pathNode[i-2].posY * enemyParts.scaleX	* GameMain.mirror;
				results[i].y				= pathParts.pathNode[i-2].posX * enemyParts.scaleY	* GameMain.flip;
			}
			else{
				results[i].x				= pathParts.pathNode[i-2].posX * enemyParts.scaleX	* GameMain.mirror;
				results[i].y				= pathParts.pathNode[i-2].posY * enemyParts.scaleY	* GameMain.flip;
			}
			// z is the duration of the segment ending here, the node time divided by speed; for
			// example 2.0 at speed 4 gives 0.5.
			results[i].z					= pathParts.pathNode[i-2].elapsedTime/enemyParts.speed;
			totalTime						+= results[i].z;
		}
		// In a loop this slot is index cnt, and its z is overwritten below with the loop node.
		results[results.Length-1].z			= -1.0f;					// パスの最後は-1を設置する
		if( pathParts.loopFlag ){
			// The return point copies point loopNode+1, so the extra last segment leads back
			// there.
			results[cnt-1].x				= results[pathParts.loopNode+1].x;
			results[cnt-1].y				= results[pathParts.loopNode+1].y;
			results[cnt-1].z				= pathParts.loopElapsedTime/enemyParts.speed;
			totalTime						+= results[cnt-1].z;
			results[cnt].z					= (float)pathParts.loopNode;
			// Looping to the start wraps the neighbours instead of extrapolating them: slot 0
			// takes the last node, the final slot takes the first node, and the loop start time is
			// 0.
			if( pathParts.loopNode == 0 ){
				results[0].x				= results[results.Length-3].x;
				results[0].y				= results[results.Length-3].y;
				results[cnt].x				= results[2].x;
				results[cnt].y				= results[2].y;
				results[0].z				= totalTime;
				results[1].z				= 0.0f;
				return results;
			}
			float	loopTime				= 0.0f;
			// Sums the durations of the first loopNode segments, giving the time at which the loop
			// target is reached.
			for( int i = 0;i < pathParts.loopNode;i++ ){
				loopTime					+= results[i+2].z;
			}
			results[1].z					= loopTime;					// ループ開始時間
		}
		// 始点と終端の設定
		results[0].x						= results[1].x + (results[1].x-results[2].x);		// 始点は、始点時間が０なので必要になると思われる
		results[0].y						= results[1].y + (results[1].y-results[2].y);
		results[results.Length-1].x			= results[results.Length-2].x + (results[results.Length-2].x-results[results.Length-3].x);
		results[results.Length-1].y			= results[results.Length-2].y + (results[results.Length-2].y-results[results.Length-3].y);

		results[0].z						= totalTime;
		return results;
	}


	/// <summary>
	/// 速度制御を行わない線形補完
	/// </summary>
	/// <param name="pts"></param>
	/// <param name="t"></param>
	/// <returns></returns>
	public static Vector2 SimpleInterp( Vector3[] pts, float t )
	{
		// For example, 5 points give 2 segments, and t = 0.75 gives currPt 1 and u 0.5, halfway
		// between pts[2] and pts[3].
		int					numSections		= pts.Length - 3;
		// The Min keeps t = 1 on the last segment with u = 1, so the index never reaches past the
		// array.
		int					currPt			= Mathf.Min( Mathf.FloorToInt(t*(float)numSections), numSections-1);
		float				u				= t * (float)numSections - (float)currPt;
		
		Vector2				a				= pts[currPt];
		Vector2				b				= pts[currPt+1];
		Vector2				c				= pts[currPt+2];
		Vector2				d				= pts[currPt+3];
		
		return 	0.5f *
				(
					(- a + 3f*b - 3f*c + d) * (u*u*u)
				+	(2f*a - 5f*b + 4f*c - d) * (u*u)
				+	(- a + c) * u
				+	2f * b
				);
	}

	/// <summary>
	/// 速度制御を行う線形補完
	/// </summary>
	/// <param name="pts"></param>
	/// <param name="t"></param>
	/// <returns></returns>
    public static Vector2 FullInterp( Vector3[] pts, float t )
    {
        // Times past the total wrap to the start of the whole path, not to the loop start in
        // pts[1].z.
        while( t > pts[0].z ){					// 全経路のパスタイムを超えた場合に補正を行いループを行う
            t               = 	t - pts[0].z;
        }
        int                 numSections     = pts.Length - 3;
        for( int i = 0;i < numSections;i++ ){
            if( t > pts[i+2].z ){
                t           =   t - pts[i+2].z;
            }
            else{
                float       u               =   t/pts[i+2].z;
                int         currPt          =   i;
				
                Vector2     a               =   pts[currPt];
                Vector2     b               =   pts[currPt+1];
                Vector2     c               =   pts[currPt+2];
                Vector2     d               =   pts[currPt+3];
				
                return 	0.5f *
                (
                    (- a + 3f*b - 3f*c + d) * (u*u*u)
                +	(2f*a - 5f*b + 4f*c - d) * (u*u)
                +	(- a + c) * u
                +	2f * b
                );
            }
        }
        // Reached only when t exceeds the summed durations, and returns the last point before the
        // outer neighbour.
        return pts[numSections+1];
    }

	/// <summary>
	/// 速度制御を行う線形補完(デルタタイム時間による補完)
	/// </summary>
	/// <param name="pts"></param>
	/// <param name="t"></param>
	/// <param name="currTime"></param>
	/// <param name="now"></param>
	/// <param name="currPt"></param>
	/// <returns></returns>
	public static Vector2 DeffInterp( Vector3[] pts, float t, ref float currTime, ref float now, ref int currPt )
	{
		// Position at the caller's current time within section currPt, clamped to the section end;
		// the method returns the move away from this point.
		float				u				= Mathf.Min( (now-currTime)/pts[currPt+2].z, 1.0f );
		Vector2				a				= pts[currPt];
		Vector2				b				= pts[currPt+1];
		Vector2				c				= pts[currPt+2];
		Vector2				d				= pts[currPt+3];
		
		Vector2				curr			= 0.5f *
											(
												(- a + 3f*b - 3f*c + d) * (u*u*u)
											+	(2f*a - 5f*b + 4f*c - d) * (u*u)
											+	(- a + c) * u
											+	2f * b
											);				// 現在位置
		now										= now + t;					// 新規の時間設定
		while( now > pts[0].z ){					// 全経路のパスタイムを超えた場合に補正を行いループを行う
			// A -1 in the last z marks a one-way path, so the move stops at the end of the current
			// section.
			if( pts[pts.Length-1].z < 0.0f ){		// 終端
				u								= Mathf.Min( (now-currTime)/pts[currPt+2].z, 1.0f );
				Vector2		end					= 0.5f *
												(
													(- a + 3f*b - 3f*c + d) * (u*u*u)
												+	(2f*a - 5f*b + 4f*c - d) * (u*u)
												+	(- a + c) * u
												+	2f * b
												);
				return	end - curr;
			}
			else{									// ループ
				// Looping shifts the overflow onto the loop start time and restarts the walk at
				// the section index stored in the last z.
				now								= now - pts[0].z;
				now								= now + pts[1].z;
				currTime						= pts[1].z;
				currPt							= (int)pts[pts.Length-1].z;
			}
		}
		float				sectionTime			= now - currTime;
		int					numSections			= pts.Length - 3;
		// Advances currPt and currTime past every whole section the new time has crossed, so the
		// next call starts from the right section.
		while( currPt < numSections ){
			if( (sectionTime-pts[currPt+2].z) > 0 ){
				sectionTime						-= pts[currPt+2].z;
				currTime+=pts[currPt+2].z;
			}
			else{
				u								=   sectionTime/pts[currPt+2].z;
				a								=   pts[currPt];
				b								=   pts[currPt+1];
				c								=   pts[currPt+2];
				d								=   pts[currPt+3];
				Vector2		end					= 	0.5f *
												(
													(- a + 3f*b - 3f*c + d) * (u*u*u)
												+	(2f*a - 5f*b + 4f*c - d) * (u*u)
												+	(- a + c) * u
												+	2f * b
												);
				return	end - curr;
			}
			currPt++;
		}
		// Past the last section, the move ends at the final real point.
		return (Vector2)pts[numSections+1] - curr;
	}

}
