/*
 * Spawns fading effect sprites from 64 x 64 cells of one particle atlas row and ages them each
 * frame. Sprite, lifetime and elapsed time sit in three lists kept in step by index. Update raises
 * each elapsed time and sets alpha falling from 1 to 0 over the lifetime. Once the lifetime runs
 * out, it removes all three entries together.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Short-lived effect sprites that fade out and are destroyed when their time is up.
/// </summary>
public class XParticleManager
{
	private XGameManager m_gameManager;
	private List<JSprite> m_spriteList = new List<JSprite>();
	private List<float> m_lifeTimeList = new List<float>();
	private List<float> m_timeList = new List<float>();

	public XParticleManager( XGameManager gameManager )
	{
		m_gameManager = gameManager;
	}

	public void CreateWaterSplash( Vector2 pos )
	{
		CreateParticle( pos, 0, 64, 64f, 0.5f );
	}

	public void CreateFlash( Vector2 pos )
	{
		CreateParticle( pos, 64, 64, 48f, 0.3f );
	}

	public void CreateBigExplosion( Vector2 pos )
	{
		CreateParticle( pos, 128, 64, 96f, 0.8f );
	}

	private void CreateParticle( Vector2 pos, int u, int v, float size, float lifeTime )
	{
		JSprite sprite = new JSprite( m_gameManager );
		sprite.Create( "SpriteManager_Particle" );
		sprite.SetUVPos( u, v );
		sprite.SetUVSize( 64, 64 );
		sprite.SetSize( size, size );
		sprite.SetPos( pos );
		m_spriteList.Add( sprite );
		m_lifeTimeList.Add( lifeTime );
		m_timeList.Add( 0f );
	}

	public void Update( float deltaTime )
	{
		// Runs backwards so that RemoveAt does not shift entries that are still to be visited.
		for( int i = m_spriteList.Count - 1; i >= 0; i-- )
		{
			m_timeList[i] += deltaTime;
			m_spriteList[i].SetAlpha( JTools.InterpolateLinear( 1f, 0f, m_timeList[i] / m_lifeTimeList[i] ) );
			if( m_timeList[i] >= m_lifeTimeList[i] )
			{
				m_spriteList[i].Destroy();
				m_spriteList.RemoveAt( i );
				m_lifeTimeList.RemoveAt( i );
				m_timeList.RemoveAt( i );
			}
		}
	}
}
