/*
 * A test scene driver that spawns copies of one effect prefab chosen from a list, with an
 * on-screen GUI. OnEnable prepares every prefab's textures and frames. Start then calls
 * CreateEffect once for the prefab at m_nIndex, creating m_nCreateCount copies. Each copy is
 * wrapped in a scaled, randomly placed parent object. OnGUI lets the user step the index with
 * wraparound and adjust scale, spread and count through sliders. CreateEffect reads those fields
 * when it runs.
 */
using UnityEngine;

//------------------------------------------------------------------------
public class FxmTestSingleMain : MonoBehaviour
{
	public GameObject[] m_EffectPrefabs;

	public GUIText m_EffectGUIText;
	
	public int m_nIndex;

	public float m_fCreateScale;
	public int m_nCreateCount;
	public float m_fRandomRange;
	
	//------------------------------------------------------------------------
	void Awake()
	{
		 
	}
	
	//------------------------------------------------------------------------
	void OnEnable()
	{
		// Runs two full passes, texture reload for all prefabs before any multi-frame change,
		// rather than doing both steps per prefab.
		for ( int n = 0; n < m_EffectPrefabs.Length; ++n )
		{
			FxmTestMakerMain._ReloadPrefabTexture( m_EffectPrefabs[ n ] );
		}
		
		for ( int n2 = 0; n2 < m_EffectPrefabs.Length; ++n2 )
		{
			FxmTestMakerMain._ChangePrefabMultiFrame( m_EffectPrefabs[ n2 ] );
		}
	}
	
	//------------------------------------------------------------------------
	// Use this for initialization
	void Start () {
		this.CreateEffect();
	}
	
	//------------------------------------------------------------------------
	void CreateEffect()
	{
		// An index past the end of the list creates nothing. OnGUI keeps the index inside 0 to
		// Length-1.
		if ( m_EffectPrefabs.Length <= m_nIndex )
			return;
		
		Vector3 v3RandomPos = Vector3.zero;
		Vector3 v3RandomRot = Vector3.zero;
		
		// Each copy is an empty parent object with the instantiated prefab as its child. The
		// random offset and tilt go on the parent, so the prefab keeps its own local pose.
		for ( int n = 0; n < m_nCreateCount; ++n )
		{			
			GameObject goNewEffect = new GameObject();
			
			// on/off object
			SetActiveRecursively( goNewEffect, true );
			
			FxmTestMakerMain._RefreshPrefabShader( m_EffectPrefabs[ m_nIndex ] );
			goNewEffect.name = m_EffectPrefabs[ m_nIndex ].name;
			
			GameObject goLoadPrefab = ( GameObject )Instantiate( m_EffectPrefabs[ m_nIndex ] );
			if ( null == goLoadPrefab )
			{
				Debug.LogWarning( "Can't create the effect:" + m_EffectPrefabs[ m_nIndex ].ToString() );
				continue;
			}
			
			goLoadPrefab.name = m_EffectPrefabs[ m_nIndex ].name;
			goLoadPrefab.transform.parent = goNewEffect.transform;
			
			// The parent scale is the prefab's own scale times m_fCreateScale. For example, a
			// prefab scaled (2,2,2) with a create scale of 0.5 gives a parent of (1,1,1).
			goNewEffect.transform.localScale = new Vector3(
				m_EffectPrefabs[ m_nIndex ].transform.localScale.x * m_fCreateScale,
			   	m_EffectPrefabs[ m_nIndex ].transform.localScale.y * m_fCreateScale,
				m_EffectPrefabs[ m_nIndex ].transform.localScale.z * m_fCreateScale);
				
			goLoadPrefab.transform.localPosition = Vector3.zero;
			goLoadPrefab.transform.localRotation = Quaternion.identity;

			// init pos/rot
			v3RandomPos.x = Random.Range( -m_fRandomRange, m_fRandomRange );
			// Only x and y are randomised, within plus or minus m_fRandomRange. z stays 0 because
			// v3RandomPos starts at Vector3.zero and z is never set.
			v3RandomPos.y = Random.Range( -m_fRandomRange, m_fRandomRange );
			goNewEffect.transform.localPosition = v3RandomPos;
			
			// Only the z angle varies, between -10 and 10 degrees.
			v3RandomRot.z = Random.Range( -10.0f, 10.0f );
			goNewEffect.transform.localEulerAngles = v3RandomRot;
		}
	}
	
	//------------------------------------------------------------------------
	// Update is called once per frame
	void Update () {
		
	}
	
	//------------------------------------------------------------------------
	void OnGUI()
	{
		// Stepping back from index 0 wraps to the last prefab.
		if ( GUI.Button( new Rect( 430.0f, 5.0f, 162.0f, 30.0f ), "Before" ) )
		{
			m_nIndex--;
			if ( 0 > m_nIndex )
			{
				m_nIndex = m_EffectPrefabs.Length - 1;
			}
		}
		
		// Stepping forward from the last prefab wraps to 0.
		if ( GUI.Button( new Rect( 430.0f, 38.0f, 162.0f, 30.0f ), "After" ) )
		{
			m_nIndex++;
			if ( m_nIndex >= m_EffectPrefabs.Length )
			{
				m_nIndex = 0;
			}
		}
		
		GUI.Label( new Rect( 40.0f, 5.0f, 200.0f, 20.0f ), "create scale:" );
		m_fCreateScale = GUI.HorizontalSlider( new Rect( 40.0f, 20.0f, 180.0f, 20.0f ), m_fCreateScale, 0.1f, 2.0f );
		
		GUI.Label( new Rect( 240.0f, 5.0f, 200.0f, 20.0f ), "random range::" );
		m_fRandomRange = GUI.HorizontalSlider( new Rect( 240.0f, 20.0f, 160.0f, 20.0f ), m_fRandomRange, 0.0f, 1500.0f );
		
		GUI.Label( new Rect( 40.0f, 40.0f, 200.0f, 20.0f ), "create count: (" + m_nCreateCount + ")" );
		// The slider's float is truncated to int, so the count stays between 1 and 100.
		m_nCreateCount = ( int )GUI.HorizontalSlider( new Rect( 40.0f, 55.0f, 360.0f, 20.0f ), m_nCreateCount, 1.0f, 100.0f );
	}
	
	//------------------------------------------------------------------------
	static public void SetActiveRecursively( GameObject target, bool bActive )
	{
		// Sets this object and then recurses into each child transform, so the whole hierarchy
		// ends in the same state.
		target.active = bActive;
	
		foreach ( Transform trans in target.transform )
		{
			FxmTestSingleMain.SetActiveRecursively( trans.gameObject, bActive );
		}
	}
}
