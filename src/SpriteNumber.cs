/*
 * Draws an integer as a row of quads, one per column. Property setters record what changed in
 * updateFlags (Vertex, Text, Color), and UpdateMesh rebuilds only those parts. Geometry places
 * column_ quads by anchor, scale, spacing and shear. UVs are copied from the digit meshes of the
 * chosen SpriteManager number set. Colors are written per vertex, top and bottom. Start picks the
 * number set and builds a new mesh with every flag set, and Commit reruns UpdateMesh on the shared
 * mesh.
 */
using UnityEngine;

/// <summary>
/// Sprite number. : HP数値用に改変(^_^;)
/// </summary>
	[ExecuteInEditMode]
	[AddComponentMenu("ex2D Sprite/Sprite Number")]
	[RequireComponent(typeof(MeshRenderer))]
	[RequireComponent(typeof(MeshFilter))]
	public class SpriteNumber : exSpriteBase {
		public enum NumberAlign {
			Left,
			Center,
			Right
		}

		/// <summary>
		/// This buffer persists between calls. It is allocated only when geometry is rebuilt, and
		/// the digit pass writes into it.
		/// </summary>
		protected Vector2[] uvWork;
		protected Mesh[] meshes;
		protected MeshRenderer meshRenderer;

		/// <summary>
		/// The number of digit meshes in the current set. Its last mesh supplies the UVs for blank
		/// columns, and 0 skips both geometry and UVs.
		/// </summary>
		protected int numberTableLength;

		protected float numberWidth;
		protected float numberHeight;

		/// <summary>
		/// autoFitSize_ forces column_ to equal the digit count. autoReSize_ only grows it.
		/// </summary>
		[SerializeField] protected bool autoFitSize_ = false;
		[SerializeField] protected int number_ = 0;
		[SerializeField] protected SpriteManager.NumberSet spriteInfo_ = 0;
		
		[SerializeField] protected int column_ = 0;
		[SerializeField] protected NumberAlign numberAlign_ = NumberAlign.Left;
		[SerializeField] protected float characterSpacing_ = 0.0f;
		public string textureGUID = string.Empty;
		public bool trimTexture = true;
		public Rect trimUV = new Rect(0, 0, 1, 1);

		[SerializeField]
		protected bool autoReSize_ = true;

		[SerializeField]
		protected Color topColor_ = Color.white;
		
		[SerializeField]
		protected Color botColor_ = Color.white;
		
		/// <summary>
		/// These two setters raise no flag. The change takes effect the next time UpdateMesh runs.
		/// </summary>
		public bool autoReSize {
			set {
				if (autoReSize_ != value) {
					autoReSize_ = value;
				}
			}
			get {
				return autoReSize_;
			}
		}

		public bool autoFitSize {
			set {
				if (autoFitSize_ != value) {
					autoFitSize_ = value;
				}
			}
			get {
				return autoFitSize_;
			}
		}

		/// <summary>
		/// Marks only Text. Geometry changes only if autoReSize or autoFitSize change column_
		/// inside UpdateMesh.
		/// </summary>
		public int number {
			set {
				if(number_ != value) {
					number_ = value;
					updateFlags |= UpdateFlags.Text;
				}
			}
			get { return number_;}
		}

		/// <summary>
		/// Uses meshRenderer, so it must run after Awake. It always marks Vertex, even when the set
		/// is unchanged.
		/// </summary>
		public SpriteManager.NumberSet spriteInfo {
			set {
				spriteInfo_ = value;
				meshes = SpriteManager.numberControl[(int) value].spriteMeshes;
				if (SpriteManager.numberControl[(int) value].spriteRenderers != null) {
					meshRenderer.sharedMaterial = SpriteManager.numberControl[(int) value].spriteRenderers.sharedMaterial;
				}
				numberTableLength = SpriteManager.numberControl[(int) value].numberSpriteLengrh;
				
				numberWidth = SpriteManager.numberControl[(int) value].width;
				numberHeight = SpriteManager.numberControl[(int) value].height;
				updateFlags |= UpdateFlags.Vertex;
			}
			get {
				return spriteInfo_;
			}
		}

		public int column {
			set {
				if(column_ != value){
					column_ = value;
					updateFlags |= UpdateFlags.Vertex;
				}
			}
			get { return column_; }
		}
		
		public NumberAlign numberAlign {
			set {
				if (numberAlign_ != value) {
					numberAlign_ = value;
					updateFlags |= UpdateFlags.Vertex;
				}
			}
			get { return numberAlign_;}
		}

		public float characterSpacing {
			set {
				if (characterSpacing_ != value) {
					characterSpacing_ = value;
					updateFlags |= UpdateFlags.Vertex;
				}
			}
			get { return characterSpacing_;}
		}
		
		public Color topColor {
			set {
				if (topColor_ != value) {
					topColor_ = value;
					updateFlags |= UpdateFlags.Color;
				}
			}
			get { return topColor_; }
		}
		
		public Color botColor {
			set {
				if (botColor_ != value) {
					botColor_ = value;
					updateFlags |= UpdateFlags.Color;
				}
			}
			get { return botColor_; }
		}
		
		/// <summary>
		/// Sets both gradient ends; the getter returns only the top color.
		/// </summary>
		public Color color {
			set {
				if (topColor_ != value || botColor_ != value) {
					topColor_ = value;
					botColor_ = value;
					updateFlags |= UpdateFlags.Color;
				}
			}
			get { return topColor_; }
		}

		public void UpdateMesh(Mesh _mesh) {
			// With no columns the mesh is emptied. updateFlags is left as it was.
			if (column_ <= 0) {
				_mesh.Clear();
				return;
			}
			
			string digitString = number_.ToString();
			int stringLength = digitString.Length;
			
			// Example: number 12345 with column 3 grows column_ to 5.
			if( autoReSize_ && stringLength > column_ ){
				column_ = stringLength;
				updateFlags |= UpdateFlags.Vertex;
			}
			
			if( autoFitSize_ && stringLength != column_ ){
				column_ = stringLength;
				updateFlags |= UpdateFlags.Vertex;
			}

			// Each column has 4 vertices and 6 indices, so 5 columns give 20 and 30.
			int vertexCount = column_ * 4;
			int triangleIndexCount = column_ * 6;

			int newVertexLength = 0;
			int newTriangleIndexLength = 0;
			
			newVertexLength += vertexCount;
			newTriangleIndexLength += triangleIndexCount;

			// Geometry is rebuilt only when Vertex is set and a digit table is loaded.
			if ((updateFlags & UpdateFlags.Vertex) != 0 && numberTableLength > 0) {
				
				_mesh.Clear();

				uvWork = new Vector2[newVertexLength];
				Vector3[] vertices = new Vector3[newVertexLength];
				Color[] colors = new Color[newVertexLength];
				int[] triangles = new int[newTriangleIndexLength];

				// ローカルスケールの変更を反映
				Vector2 finalScale;
				finalScale.x = scale_.x * ppfScale_.x;
				// Y is negated, so totalHeight and the anchor offsets derived from it take that
				// sign.
				finalScale.y = -scale_.y * ppfScale_.y;

				float left = 0.0f, bottom = 0.0f;
			
				// Example: 3 columns, spacing 2, digit width 10, scale 1 gives 2*2 + 3*10 = 34.
				float totalWidth = (column_ - 1) * characterSpacing_ + column_ * numberWidth * finalScale.x;
				float totalHeight = numberHeight * finalScale.y;
				float halfWidth = totalWidth * 0.5f;
				float halfHeight = totalHeight * 0.5f;

				// Picks the corner of the whole number block that sits at the local origin. An
				// unlisted anchor centers the block.
				switch (anchor_) {
				case Anchor.TopLeft:
					left = 0.0f;
					bottom = -totalHeight;
					break;
					
				case Anchor.TopCenter:
					left = -halfWidth;
					bottom = -totalHeight;
					break;
				case Anchor.TopRight:
					left = -totalWidth;
					bottom = -totalHeight;
					break;
					
				case Anchor.MidLeft:
					left = 0.0f;
					bottom = -halfHeight;
					break;
				case Anchor.MidCenter:
					left = -halfWidth;
					bottom = -halfHeight;
					break;
				case Anchor.MidRight:
					left = -totalWidth;
					bottom = -halfHeight;
					break;
				
				case Anchor.BotLeft:
					left = 0.0f;
					bottom = 0.0f;
					break;
				case Anchor.BotCenter:
					left = -halfWidth;
					bottom = 0.0f;
					break;
				case Anchor.BotRight:
					left = -totalWidth;
					bottom = 0.0f;
					break;
				default:
					left = -halfWidth;
					bottom = -halfHeight;
					break;
				}
				
				for (int i = 0; i < column_; ++i) {
					// Left edge of column i: i spacings plus i scaled digit widths.
					float _left = left + i * characterSpacing_ + i * numberWidth * finalScale.x;

					for (int yIndex = 0; yIndex < 2; ++yIndex) {
					
						for (int xIndex = 0; xIndex < 2; ++xIndex) {
						
							// Unit corners in order (0,0), (1,0), (0,1), (1,1) before shear and
							// scaling.
							int vertIdx = yIndex * 2 + xIndex;
						
							float x = xIndex - 0.5f;
							float y = yIndex - 0.5f; 
						
							float xx = x;
							// The corner is centred, sheared, then shifted back by 0.5. With zero
							// shear this gives plain 0 or 1.
							x += y * -shear_.x + 0.5f;
							y += xx * shear_.y + 0.5f;
						
							float vertX = _left + x * numberWidth * finalScale.x + offset_.x;
							float vertY = bottom + y * numberHeight * finalScale.y + offset_.y;
						
							vertices[i * 4 + vertIdx] = new Vector3(vertX, vertY, 0);
							uvWork[i * 4 + vertIdx] = new Vector2(0.0f , 0.0f);
							// These are placeholders. The color pass below writes the real colors
							// once Color is flagged.
							colors[i * 4 + vertIdx] = new Color(1, 1, 1, 1); // 頂点カラーはこの時点で指定しない．
						}
					}

					// Two triangles per quad, (0,1,2) and (2,1,3), over this column's 4 vertices.
					triangles[i * 6 + 0] = i * 4;
					triangles[i * 6 + 1] = i * 4 + 1;
					triangles[i * 6 + 2] = i * 4 + 2;
					triangles[i * 6 + 3] = i * 4 + 2;
					triangles[i * 6 + 4] = i * 4 + 1;
					triangles[i * 6 + 5] = i * 4 + 3;
				}

				_mesh.vertices = vertices;
				_mesh.uv = uvWork;
				_mesh.colors = colors;
				_mesh.triangles = triangles;
	            
				_mesh.bounds = GetMeshBounds(left, bottom, totalWidth, totalHeight);
			}
		
			// Runs for a geometry rebuild or a number change, since both need fresh UVs.
			if ((updateFlags & UpdateFlags.Vertex) != 0 || (updateFlags & UpdateFlags.Text) != 0) {
			
				if (numberTableLength > 0) {
				
					if (_mesh.vertexCount <= 0) {
						return;
					}
				
					int alignedIndex = 0;

					// The last digit mesh fills blank columns, so it must exist.
					if (meshes[numberTableLength - 1] == null) {
						return;
					}
				
					Vector2[] deleted = meshes[numberTableLength - 1].uv;

					// Every column is blanked first; the digits then overwrite their own columns.
					for (int i = 0; i < column_; ++i) {
					
						uvWork[i * 4] = deleted[0];
						uvWork[i * 4 + 1] = deleted[1];
						uvWork[i * 4 + 2] = deleted[2];
						uvWork[i * 4 + 3] = deleted[3];
					}

					switch (numberAlign_) {
						case NumberAlign.Left:
							alignedIndex = 0;
							break;
						case NumberAlign.Center:
							// Example: 5 columns and 2 digits give start 1 for Center and 3 for
							// Right.
							alignedIndex = (column_ - stringLength) / 2;
							break;
						case NumberAlign.Right:
							alignedIndex = column_ - stringLength;
							break;
						default:
							alignedIndex = 0;
							break;
					}

					// If the number has more digits than columns, drawing starts at column 0 and
					// the loop stops at column_.
					if (alignedIndex < 0) {
						alignedIndex = 0;
					}

					// Digits past the last column are not drawn.
					for (int i = 0; i < stringLength && alignedIndex < column_; ++i) {
						// Turns the digit character into an index into meshes.
						int sprIdx = digitString[i] - '0';
						uvWork[alignedIndex * 4] = meshes[sprIdx].uv[0];
						uvWork[alignedIndex * 4 + 1] = meshes[sprIdx].uv[1];
						uvWork[alignedIndex * 4 + 2] = meshes[sprIdx].uv[2];
						uvWork[alignedIndex * 4 + 3] = meshes[sprIdx].uv[3];

						alignedIndex += 1;
					}

					_mesh.uv = uvWork;
				}
			}
		
			if ((updateFlags & UpdateFlags.Color) != 0) {
			
				if (_mesh.vertexCount <= 0) {
					return;
				}

				Color[] colors = new Color[column_ * 4];
				
				for (int i = 0; i < column_; ++i) {
					int verticesIdx = i * 4;
					// Vertices 0 and 1 (yIndex 0) take the top color; 2 and 3 take the bottom
					// color.
					colors[verticesIdx] = colors[verticesIdx + 1] = topColor_;
					colors[verticesIdx + 2] = colors[verticesIdx + 3] = botColor_;
				}

				_mesh.colors = colors;
			}
			
			// Reached only when no early return happened, so pending flags survive those returns.
			updateFlags = UpdateFlags.None;
		}

		/// <summary>
		/// Does nothing on null. Otherwise it clears the mesh and sets every flag so the next pass
		/// rebuilds everything.
		/// </summary>
		public void ForceUpdateMesh(Mesh _mesh) {
			if (_mesh == null) {
				return;
			}
			
			_mesh.Clear();
			updateFlags = UpdateFlags.Vertex | UpdateFlags.Color | UpdateFlags.Text; // init states
			
			UpdateMesh(_mesh);
		}

		// overrides base class
		public override void Commit() {
			// Rebuilds only if a mesh filter exists and already has a mesh.
			if (meshFilter && meshFilter_.sharedMesh != null) {
				UpdateMesh(meshFilter_.sharedMesh);
			}
		}
		
		/// <summary>
		/// The renderer is cached before base.Awake so that the spriteInfo setter can assign its
		/// material.
		/// </summary>
		void Awake() { 
			meshRenderer = GetComponent<MeshRenderer>();
			base.Awake();
		}
		
		public void Start() {
			// The setter loads the digit table; a set past the last one falls back to number1.
			spriteInfo = (int)spriteInfo > 1 ? SpriteManager.NumberSet.number1 : spriteInfo;

			// Each Start replaces the shared mesh with a new one and fully rebuilds it.
			if (meshFilter) {
				meshFilter_.sharedMesh = new Mesh();
				ForceUpdateMesh(meshFilter_.sharedMesh);
			}
		}
		
		/// <summary>
		/// Detaches the material and destroys the shared mesh, including asset data.
		/// </summary>
		public void Clear() {
			if (renderer != null) renderer.sharedMaterial = null;
			if (meshFilter) {
				DestroyImmediate(meshFilter_.sharedMesh, true);
				meshFilter_.sharedMesh = null;
			}
		}
	}
