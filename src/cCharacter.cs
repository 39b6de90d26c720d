using UnityEngine;
using UnityEngine.Assertions;
using System.Collections.Generic;
using UnityEngine.Rendering;

public class cCharacter : MonoBehaviour {

    public Transform m_Baton;                   // The character's baton
    public Transform m_BatonParentJoint;                // The joint the baton is attached to

    private Vector3 m_BatonStartPos;                        // Start position of the baton on this character
    private Material m_Material;                // This character's material

    private List<MeshRenderer> m_Renderers = new List<MeshRenderer>();
    private bool m_bInit = true;

    private void Awake() {
        Init();
    }

    // The material cloned in Init belongs to this character alone, so it goes with it.
    private void OnDestroy() {
        Destroy( m_Material );
    }

    /// <summary>
    /// This may run several times, from Awake and from every setter, but it does its work only
    /// once. It assumes at least one MeshRenderer exists among the children, including inactive
    /// ones.
    /// </summary>
    public void Init() {
        if( m_bInit == false ) {
            return;
        }

        MeshRenderer renderer = GetComponentInChildren<MeshRenderer>( true );
       
        Material origMaterial = renderer.sharedMaterial;
        // Reading .material clones the shared material for this character. Every renderer that
        // shared the original is then pointed at the clone, so colour changes affect only this
        // character while still covering all of its parts.
        m_Material = renderer.material;

        GetComponentsInChildren<MeshRenderer>( true, m_Renderers );
        for( int i = 0; i < m_Renderers.Count; i++ ) {
            if( m_Renderers[ i ].sharedMaterial == origMaterial ) {
                m_Renderers[ i ].sharedMaterial = m_Material;
            }
        }

        m_bInit = false;
    }

    // Use this for initialization
    void Start () {
        // The start position is captured once, in Start, so ResetBaton called before Start puts
        // the baton at the zero vector.
        if(m_Baton != null ) {
            m_BatonStartPos = m_Baton.localPosition;
        }
    }

    // Return a reference to the baton transform
    public Transform GetBaton() {
        return m_Baton;
    }

    // Return the baton to its original position
    public void ResetBaton() {
        // Reparenting happens before the local values are set, so scale, position and rotation are
        // all relative to the joint. The rotation is fixed at 90 degrees about X whatever the
        // baton's starting rotation was.
        m_Baton.parent = m_BatonParentJoint;
        m_Baton.localScale = new Vector3( 1, 1, 1 );
        m_Baton.localPosition = m_BatonStartPos;
        m_Baton.localEulerAngles = new Vector3( 90, 0, 0 );

        m_Baton.gameObject.SetActive( true );
    }

    public void DisableLighting() {
        Init();
        
        // This covers every child renderer, including renderers that do not use the character
        // material.
        for( int w = m_Renderers.Count, i = 0; i < w; i++ ) {
            m_Renderers[ i ].motionVectorGenerationMode = MotionVectorGenerationMode.ForceNoMotion;
            m_Renderers[ i ].reflectionProbeUsage = ReflectionProbeUsage.Off;
            m_Renderers[ i ].lightProbeUsage = LightProbeUsage.Off;
            m_Renderers[ i ].shadowCastingMode = ShadowCastingMode.Off;
            m_Renderers[ i ].receiveShadows = false;
        }
    }
    
    // Set the colour of this character's hair
    public void SetHairColour( Color colour ) {
        Init();
        m_Material.SetColor( cGameManager.m_HairColourStringHash, colour );
    }

    // Set the skin colour of this character
    public void SetSkinColour( Color colour ) {
        Init();
        m_Material.SetColor( cGameManager.m_SkinColourStringHash, colour );
    }

    // Set the greyscale of this character
    public void SetGreyscale( float fValue ) {
        Init();
        m_Material.SetFloat( cGameManager.m_GreyscaleStringHash, fValue );
    }

    // Set the emissive glow this character
    public void SetEmissive( Color colour ) {
        Init();
        m_Material.SetColor( cGameManager.m_EmissiveStringHash, colour );
    }
}
