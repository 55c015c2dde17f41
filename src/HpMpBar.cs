/*
 * Shows an actor's health and mana as two filled sprites: the setters write fill fractions, Awake
 * caches the bar, background and optional frame sprites, and DoUpdate layers them by the actor's
 * depth once after each Reset of the base attachment.
 */
using UnityEngine;

public sealed class HpMpBar : XActorAttachment
{
    private UISprite _hpbar;
    private UISprite _mpbar;
    private UISprite _hpbarBG;
    private UISprite _mpbarBG;
    private UISprite _bossBG;
    public float HpPercent
    {
        set
        {
            _hpbar.fillAmount = value;
            // Fades from green through yellow to red: 1 gives (0,1,0), 0.75 gives (0.5,1,0), 0.5
            // gives (1,1,0), 0.25 gives (1,0.5,0) and 0 gives red.
            if (value > 0.5f)
            {
                _hpbar.color = new Color((1f - value) * 2f, 1f, 0f);
            }
            else
            {
                _hpbar.color = new Color(1f, value * 2f, 0f);
            }
        }
    }

    public float MpPercent
    {
        set
        {
            _mpbar.fillAmount = value;
        }
    }

    private void Awake()
    {
        // Hides the base Awake, so the transform the base Update moves must be set here.
        this.m_myTransform = this.transform;
        Transform tf = m_myTransform.FindChild("Hp_Bar");
        _hpbar = tf.GetComponent<UISprite>();
        _hpbarBG = tf.FindChild("HpBarBG").GetComponent<UISprite>();
        tf = m_myTransform.FindChild("Mp_Bar");
        _mpbar = tf.GetComponent<UISprite>();
        _mpbarBG = tf.FindChild("MpBarBG").GetComponent<UISprite>();
        // The frame is optional; the bars and their backgrounds are looked up without a null
        // check.
        tf = m_myTransform.FindChild("Hp_Mp_Bar_Frame");
        if (tf != null)
            _bossBG = tf.GetComponent<UISprite>();
    }

    protected override void DoUpdate()
    {
        if (Actor != null && !m_changed)
        {
            // Setting the flag limits this to one run until Reset clears it.
            m_changed = true;
            // An actor at local z 5 gives bars depth -25 and backgrounds -27, so the backgrounds
            // draw beneath the bars.
            _hpbar.depth = -(int)Actor.transform.localPosition.z - 20;
            _mpbar.depth = _hpbar.depth;
            _hpbarBG.depth = _hpbar.depth - 2;
            _mpbarBG.depth = _mpbar.depth - 2;
            if (_bossBG != null)
                _bossBG.depth = _hpbar.depth - 2;
        }
    }
}
