/*
 * Keeps every created sprite in a static list per layer name and works out where each is drawn.
 * Create adds a sprite to its layer's list and Destroy takes it out again, so Create must come
 * first. SortDrawingOrder rewrites one layer's list by draw layer, and GetAllSprites walks all the
 * lists in turn. Position, offset, scale and horizontal alignment meet in GetDrawPos, which
 * CheckCollision also uses, so a touch is tested against the drawn rectangle.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One rectangle of a layer's atlas. The drawn centre is pos + offset x final scale, moved by half
/// the scaled width when aligned left or right; final scale is scale x scale offset.
/// </summary>
public class JSprite
{
	public enum HALIGN
	{
		LEFT,
		CENTER,
		RIGHT,
	}

	/// <summary>
	/// Shared by every sprite of every manager; a layer's list is made on its first Create and
	/// stays, empty or not.
	/// </summary>
	static Dictionary<string, List<JSprite>> s_layerList = new Dictionary<string, List<JSprite>>();

	protected JManager m_manager;
	/// <summary>
	/// Null until Create; Destroy looks the list up under this name.
	/// </summary>
	protected string m_layer;

	bool m_bShown = true;
	bool m_bPixelPerfect = false;
	Vector2 m_size = Vector2.zero;
	Vector2 m_uvPos = Vector2.zero;
	Vector2 m_uvSize = Vector2.zero;
	Vector2 m_pos = Vector2.zero;
	Vector2 m_posOffset = Vector2.zero;
	Vector2 m_scale = new Vector2( 1f, 1f );
	float m_scaleOffset = 1f;
	Color m_color = new Color( 1f, 1f, 1f );
	HALIGN m_alignH = HALIGN.CENTER;
	/// <summary>
	/// Read only by SortDrawingOrder, so a change takes effect when that next runs.
	/// </summary>
	int m_drawLayer = 0;

	public JSprite( JManager manager )
	{
		m_manager = manager;
	}

	/// <summary>
	/// Each call adds the sprite once more, so calling it twice lists the sprite twice.
	/// </summary>
	public void Create( string layer )
	{
		m_layer = layer;
		if( !s_layerList.ContainsKey( layer ) )
		{
			s_layerList[layer] = new List<JSprite>();
		}
		s_layerList[layer].Add( this );
	}

	public virtual void Destroy()
	{
		// List.Remove takes out only the first match and does nothing when the sprite is absent.
		s_layerList[m_layer].Remove( this );
	}

	public virtual void Update( float deltaTime )
	{
	}

	/// <summary>
	/// Orders a layer's sprites by draw layer, lowest first; equal layers keep their order.
	/// </summary>
	static public void SortDrawingOrder( string layer )
	{
		List<JSprite> spriteList = s_layerList[layer];
		// The sorted copy is built in full before the clear, since OrderBy reads spriteList
		// lazily.
		List<JSprite> sorted = new List<JSprite>( System.Linq.Enumerable.OrderBy( spriteList, sprite => sprite.m_drawLayer ) );
		spriteList.Clear();
		spriteList.AddRange( sorted );
	}

	/// <summary>
	/// Every sprite that the layers hold, layer by layer in drawing order.
	/// </summary>
	static public IEnumerable<JSprite> GetAllSprites()
	{
		// Lazy: the lists are read while the caller iterates, so a sprite created or destroyed
		// meanwhile changes a list under enumeration and List then throws
		// InvalidOperationException.
		return System.Linq.Enumerable.SelectMany( s_layerList.Values, spriteList => spriteList );
	}

	//---------------------------------------------
	public virtual void Show( bool bShow ) { m_bShown = bShow; }
	public bool IsShown() { return m_bShown; }
	public void SetPixelPerfect( bool bPixelPerfect ) { m_bPixelPerfect = bPixelPerfect; }
	public void SetDrawLayer( int drawLayer ) { m_drawLayer = drawLayer; }
	public void SetAlignH( HALIGN alignH ) { m_alignH = alignH; }

	public void SetUVPos( float u, float v ) { m_uvPos = new Vector2( u, v ); }
	public void SetUVSize( float w, float h ) { m_uvSize = new Vector2( w, h ); }
	public void SetSize( float w, float h ) { m_size = new Vector2( w, h ); }
	public float GetSizeX() { return m_size.x; }
	/// <summary>
	/// Example: size 100 x 40, scale (1, 0.5) and scale offset 2 give (200, 40).
	/// </summary>
	public Vector2 GetScaledSize() { return new Vector2( m_size.x * GetScaleFinal().x, m_size.y * GetScaleFinal().y ); }
	public float GetScaledSizeX() { return GetScaledSize().x; }
	public float GetScaledSizeY() { return GetScaledSize().y; }

	public void SetColor( Color color ) { m_color = color; }
	public Color GetColor() { return m_color; }
	public void SetAlpha( float alpha ) { m_color.a = alpha; }

	//---------------------------------------------
	public void SetPos( Vector2 pos ) { m_pos = pos; }
	public void SetPos( float x, float y ) { m_pos = new Vector2( x, y ); }
	public void SetPosX( float x ) { m_pos.x = x; }
	public void SetPosY( float y ) { m_pos.y = y; }
	public Vector2 GetPos() { return m_pos; }
	public void ShiftPos( float x, float y ) { m_pos.x += x; m_pos.y += y; }
	public void ShiftPosX( float x ) { m_pos.x += x; }
	public void ShiftPosY( float y ) { m_pos.y += y; }

	public void SetPosOffset( Vector2 posOffset ) { m_posOffset = posOffset; }
	public void SetPosOffset( float x, float y ) { m_posOffset = new Vector2( x, y ); }
	public void SetPosOffsetX( float x ) { m_posOffset.x = x; }
	public void SetPosOffsetY( float y ) { m_posOffset.y = y; }
	public Vector2 GetPosOffset() { return m_posOffset; }

	public void SetScale( float scale ) { m_scale = new Vector2( scale, scale ); }
	public void SetScaleY( float scaleY ) { m_scale.y = scaleY; }
	public Vector2 GetScale() { return m_scale; }
	public void SetScaleOffset( float scaleOffset ) { m_scaleOffset = scaleOffset; }
	public float GetScaleOffset() { return m_scaleOffset; }
	public Vector2 GetScaleFinal() { return m_scale * m_scaleOffset; }

	//---------------------------------------------
	/// <summary>
	/// The centre the sprite is drawn at, rounded to whole units when pixel perfect.
	/// </summary>
	public Vector2 GetDrawPos()
	{
		Vector2 scaleFinal = GetScaleFinal();
		// The offset grows with the sprite: pos x 10, offset x 5 and final scale 2 give x 20.
		Vector2 drawPos = new Vector2( m_pos.x + m_posOffset.x * scaleFinal.x, m_pos.y + m_posOffset.y * scaleFinal.y );
		if( m_alignH == HALIGN.LEFT )
		{
			// Left alignment treats pos as the left edge: a scaled width of 100 puts the centre 50
			// to the right.
			drawPos.x += GetScaledSizeX() * 0.5f;
		}
		else if( m_alignH == HALIGN.RIGHT )
		{
			drawPos.x -= GetScaledSizeX() * 0.5f;
		}
		if( m_bPixelPerfect )
		{
			// Math.Round rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
			drawPos = new Vector2( (float)System.Math.Round( drawPos.x ), (float)System.Math.Round( drawPos.y ) );
		}
		return drawPos;
	}

	public bool CheckCollision( Vector2 checkPos )
	{
		Vector2 center = GetDrawPos();
		// Edges count as inside, and the box is the drawn one, so alignment and pixel rounding
		// move it too.
		Vector2 halfSize = GetScaledSize() * 0.5f;
		return (checkPos.x >= center.x - halfSize.x) && (checkPos.x <= center.x + halfSize.x)
			&& (checkPos.y >= center.y - halfSize.y) && (checkPos.y <= center.y + halfSize.y);
	}
}
