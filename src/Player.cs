/*
 * The shield the player moves. Grow scales it by a factor of the scale it had at Awake (1 restores
 * it), isPowered tells whether the power bonus is on, and the Create...Effect methods spawn an
 * effect prefab at a contact point, turned towards the given direction. Whatever collides with it
 * is sent OnPlayerTouched.
 */
using UnityEngine;

public class Player : SingletonMB<Player>
{
    public GameObject m_HitEffect;
    public GameObject m_SideEffect;
    public GameObject m_TriangleEffect;

    private bool m_IsPowered;
    private Vector3 m_BaseScale;
    private Transform m_Transform;

    public bool isPowered { get { return m_IsPowered; } set { m_IsPowered = value; } }

    private void Awake()
    {
        m_Transform = transform;
        m_BaseScale = m_Transform.localScale;
    }

    private void OnCollisionEnter2D(Collision2D _Collision)
    {
        _Collision.gameObject.SendMessage("OnPlayerTouched", SendMessageOptions.DontRequireReceiver);
    }

    public void Grow(float _Percent)
    {
        m_Transform.localScale = m_BaseScale * _Percent;
    }

    public void CreateHitEffect(Vector3 _Position, Vector3 _Direction)
    {
        // The hit effect's end scale is picked at random between its bounds.
        CreateEffect(m_HitEffect, _Position, _Direction).GetComponent<HeavyHitEffect>().Play(Random.value);
    }

    public void CreateSideEffect(Vector3 _Position, Vector3 _Direction)
    {
        CreateEffect(m_SideEffect, _Position, _Direction);
    }

    public void CreateTriangleEffect(Vector3 _Position, Vector3 _Direction)
    {
        CreateEffect(m_TriangleEffect, _Position, _Direction);
    }

    private GameObject CreateEffect(GameObject _Prefab, Vector3 _Position, Vector3 _Direction)
    {
        return Instantiate(_Prefab, _Position,
            Quaternion.AngleAxis(Vector3.SignedAngle(Vector3.up, _Direction, Vector3.forward), Vector3.forward));
    }
}
