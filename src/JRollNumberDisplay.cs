using UnityEngine;

/// <summary>
/// A number display that rolls toward its target: each second it moves by the larger of the
/// remaining difference x rate and the minimum speed, and lands on the target exactly.
/// </summary>
public class JRollNumberDisplay : JNumberDisplay
{
	float m_rollNumber = 0f;
	int m_targetNumber = 0;
	float m_rate = 1f;
	float m_minSpeed = 1f;

	public JRollNumberDisplay( JManager manager ) : base( manager )
	{
	}

	public override void SetNumber( int number )
	{
		m_rollNumber = number;
		m_targetNumber = number;
		base.SetNumber( number );
	}

	public void SetTargetNumber( int targetNumber ) { m_targetNumber = targetNumber; }

	public void SetRollingParams( float rate, float minSpeed )
	{
		m_rate = rate;
		m_minSpeed = minSpeed;
	}

	public override void Update( float deltaTime )
	{
		float difference = m_targetNumber - m_rollNumber;
		float step = System.Math.Max( System.Math.Abs( difference ) * m_rate, m_minSpeed ) * deltaTime;
		if( step >= System.Math.Abs( difference ) )
		{
			m_rollNumber = m_targetNumber;
		}
		else
		{
			m_rollNumber += (difference > 0f) ? step : -step;
		}
		base.SetNumber( (int)m_rollNumber );
		base.Update( deltaTime );
	}
}
