/*
 * Drives a tree's seasonal look and sway animation from static values on profile. Start reads the
 * current season and sets the trunk and two branch meshes to that season's alpha and _Diff2Diff
 * values. Outside iOS builds, it then loops an animation after a random delay. On the Farm, Update
 * watches profile.s_season and raises one flag per changed season, and each flag runs its
 * transition method every frame until the method clears it. Weather changes crossfade the
 * animation, and when b_rotate is set the shadow root swings between two z angles.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class tree : MonoBehaviour
{
	/// <summary>
	/// When true, Update swings the ShadowRoot sibling around z between i_minAngle and i_maxAngle.
	/// </summary>
	public bool b_rotate;

    public int i_minAngle;

    public int i_maxAngle;

    private GameObject prof;

    private profile properties;

    private Transform tr_treeTrunk;

    private Transform tr_treeBranchA;

    private Transform tr_treeBranchB;

    private string s_season;

    private bool b_winter;

    private bool b_spring;

    private bool b_summer;

    private bool b_fall;

    /// <summary>
    /// Fade speed per second; at 0.2, a transition driven by f_fade takes about five seconds to go
    /// from 0 to 1.
    /// </summary>
    private float f_value = 0.2f;

    /// <summary>
    /// Progress shared by Winter, Spring and Fall, and reset to 0 when any transition, Summer
    /// included, finishes.
    /// </summary>
    private float f_fade;

    private string s_weather;

    private string s_currentAnim;

    private bool b_seasonFade;

    private Transform tr_shadowRoot;

    private float f_tRotation;

    private float f_deg;

    private float f_rotate;

    private float f_time;

    private float f_winterDelayLeft;

    private float f_summerDelayLeft;

    /// <summary>
    /// Seconds Winter waits before fading BranchB out; it is left at 0, so BranchB starts fading at
    /// once.
    /// </summary>
    private float f_winterDelay;

    /// <summary>
    /// Seconds Summer waits before fading BranchA out, so BranchB is already partly visible when
    /// BranchA starts to go.
    /// </summary>
    private float f_summerDelay = 1;

    private bool b_ios;

    public virtual IEnumerator Start()
    {
        // True when the parent's name contains "_ios"; then BranchA is never looked up and every
        // step that touches BranchA is skipped.
        b_ios = transform.parent.name.Contains("_ios");
        prof = GameObject.Find("profile");
        properties = (profile)prof.GetComponent(typeof(profile));
        f_winterDelayLeft = f_winterDelay;
        f_summerDelayLeft = f_summerDelay;
        // The shadow root is a sibling of this tree under the same parent; if several children are
        // named ShadowRoot, the last one wins.
        foreach (Transform child in transform.parent)
        {
            if (child.name == "ShadowRoot")
            {
                tr_shadowRoot = child;
            }
        }
        // Live season transitions and weather-driven clips run only when the current building is
        // "Farm"; elsewhere the season is applied once, here.
        b_seasonFade = profile.currentBuilding == "Farm";
        tr_treeTrunk = transform.Find("TreeAMesh");
        if (!b_ios)
        {
            tr_treeBranchA = transform.Find("BranchA");
        }
        tr_treeBranchB = transform.Find("BranchB");
        s_season = profile.s_season;
        s_weather = profile.s_weather;
        // Seeds the phase of the shadow swing with the profile's seconds value.
        f_time = profile.i_seconds;
        // Winter and Spring show BranchA and hide BranchB, and Summer and Fall do the reverse;
        // within each pair, only the _Diff2Diff values differ. A season matching none of the four
        // leaves the materials as they are.
        if (s_season == "Winter") 
        {
            tr_treeTrunk.renderer.material.SetFloat("_Diff2Diff", 1);
            if (!b_ios)
            {
                Color colorA = tr_treeBranchA.renderer.material.color;
                colorA.a = 1;
                tr_treeBranchA.renderer.material.color = colorA;
                tr_treeBranchA.renderer.material.SetFloat("_Diff2Diff", 0);
            }
            Color colorB = tr_treeBranchB.renderer.material.color;
            colorB.a = 0;
            tr_treeBranchB.renderer.material.color = colorB;
            tr_treeBranchB.gameObject.SetActive(false);
        }
        else if (s_season == "Spring") 
        {
            if (!b_ios)
            {
                Color colorA = tr_treeBranchA.renderer.material.color;
                colorA.a = 1;
                tr_treeBranchA.renderer.material.color = colorA;
                tr_treeBranchA.renderer.material.SetFloat("_Diff2Diff", 1);
            }
            Color colorB = tr_treeBranchB.renderer.material.color;
            colorB.a = 0;
            tr_treeBranchB.renderer.material.color = colorB;
            tr_treeBranchB.gameObject.SetActive(false);
        }
        else if (s_season == "Summer") 
        {
            if (!b_ios)
            {
                Color colorA = tr_treeBranchA.renderer.material.color;
                colorA.a = 0;
                tr_treeBranchA.renderer.material.color = colorA;
                tr_treeBranchA.gameObject.SetActive(false);
            }
            Color colorB = tr_treeBranchB.renderer.material.color;
            colorB.a = 1;
            tr_treeBranchB.renderer.material.color = colorB;
            tr_treeBranchB.renderer.material.SetFloat("_Diff2Diff", 0);
        }
        else if (s_season == "Fall") 
        {
            if (!b_ios)
            {
                Color colorA = tr_treeBranchA.renderer.material.color;
                colorA.a = 0;
                tr_treeBranchA.renderer.material.color = colorA;
                tr_treeBranchA.gameObject.SetActive(false);
            }
            Color colorB = tr_treeBranchB.renderer.material.color;
            colorB.a = 1;
            tr_treeBranchB.renderer.material.color = colorB;
            tr_treeBranchB.renderer.material.SetFloat("_Diff2Diff", 1);
        }
        
        if (!b_ios)
        {
            transform.animation.wrapMode = WrapMode.Loop;
            if (b_seasonFade)
            {
                s_currentAnim = GetWeatherAnim(s_weather);
            }
            else
            {
                s_currentAnim = "Wind";
            }
            // Staggers the start by 0 to 1 seconds, so trees started in the same frame do not play
            // in step.
            yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 1f));
            transform.animation.Play(s_currentAnim);
        }
    }

    public virtual void Update()
    {
        string newAnim = null;
        if (b_seasonFade)
        {
            // A season change sets only the flag for the new season; a transition still running
            // for an earlier season keeps its flag and runs alongside it.
            if (profile.s_season == "Winter" && s_season != "Winter")
            {
                s_season = profile.s_season;
                b_winter = true;
            }
            if (profile.s_season == "Spring" && s_season != "Spring")
            {
                s_season = profile.s_season;
                b_spring = true;
            }
            if (profile.s_season == "Summer" && s_season != "Summer")
            {
                s_season = profile.s_season;
                b_summer = true;
            }
            if (profile.s_season == "Fall" && s_season != "Fall")
            {
                s_season = profile.s_season;
                b_fall = true;
            }
        }
        // Each delay counter ticks only while its season's flag is set, and is restored when that
        // transition finishes.
        if (b_winter && f_winterDelayLeft > 0)
        {
            f_winterDelayLeft -= Time.deltaTime;
        }
        if (b_winter)
        {
            Winter();
        }
        if (b_spring)
        {
            Spring();
        }
        if (b_summer && f_summerDelayLeft > 0)
        {
            f_summerDelayLeft -= Time.deltaTime;
        }
        if (b_summer)
        {
            Summer();
        }
        if (b_fall)
        {
            Fall();
        }
        // Weather is tracked only on the Farm outside iOS; CrossFade blends over 3 seconds, and
        // nothing happens when two weathers map to the same clip.
        if (!b_ios && s_weather != profile.s_weather && b_seasonFade)
        {
            s_weather = profile.s_weather;
            newAnim = GetWeatherAnim(s_weather);
            if (s_currentAnim != newAnim)
            {
                s_currentAnim = newAnim;
                transform.animation.CrossFade(newAnim, 3);
            }
        }
        if (b_rotate)
        {
            // f_time advances one unit per second, so the sine completes one full cycle every 360
            // seconds.
            f_deg = 225 + f_time;
            f_time += Time.deltaTime;
            // Maps the sine into 0..1; at f_time 0, f_deg is 225, the sine is about -0.707 and t
            // is about 0.146, which is close to i_minAngle.
            f_tRotation = (Mathf.Sin(f_deg * Mathf.Deg2Rad) + 1) / 2;
            // Keeps the current x and y angles and interpolates only z between the two limits.
            tr_shadowRoot.localRotation = Quaternion.Lerp(Quaternion.Euler(tr_shadowRoot.localEulerAngles.x, tr_shadowRoot.localEulerAngles.y, i_minAngle), Quaternion.Euler(tr_shadowRoot.localEulerAngles.x, tr_shadowRoot.localEulerAngles.y, i_maxAngle), f_tRotation);
        }
    }

    /// <summary>
    /// Winter transition: raises the trunk's _Diff2Diff with f_fade and fades BranchA in, then
    /// fades BranchB out once the winter delay has run out. It ends only when f_fade has reached 1
    /// and BranchB's alpha is at or below 0; it then hides BranchB and rearms the delay.
    /// </summary>
    public virtual void Winter()
    {
        if (!b_ios)
        {
            tr_treeBranchA.gameObject.SetActive(true);
        }
        f_fade += (f_value * Time.deltaTime);
        tr_treeTrunk.renderer.material.SetFloat("_Diff2Diff", f_fade);
        if (!b_ios)
        {
            Color colorA = tr_treeBranchA.renderer.material.color;
            colorA.a += f_value * Time.deltaTime;
            tr_treeBranchA.renderer.material.color = colorA;
        }
        // BranchB's alpha drops at the same 0.2 per second, so from 1 it takes about five seconds
        // after the delay.
        if (f_winterDelayLeft <= 0)
        {
            Color colorB = tr_treeBranchB.renderer.material.color;
            colorB.a -= f_value * Time.deltaTime;
            tr_treeBranchB.renderer.material.color = colorB;
        }
        if (f_fade >= 1)
        {
            if (tr_treeBranchB.renderer.material.color.a <= 0)
            {
                f_fade = 0;
                tr_treeBranchB.renderer.material.SetFloat("_Diff2Diff", 0);
                tr_treeBranchB.gameObject.SetActive(false);
                b_winter = false;
                f_winterDelayLeft = f_winterDelay;
            }
        }
    }

    /// <summary>
    /// Spring transition: blends _Diff2Diff on the trunk from 1 toward 0 and on BranchA from 0
    /// toward 1. Values are written before f_fade advances, so the last frame writes values just
    /// short of the end.
    /// </summary>
    public virtual void Spring()
    {
        tr_treeTrunk.renderer.material.SetFloat("_Diff2Diff", 1 - f_fade);
        if (!b_ios)
        {
            tr_treeBranchA.renderer.material.SetFloat("_Diff2Diff", f_fade);
        }
        f_fade += (f_value * Time.deltaTime);
        if (f_fade >= 1)
        {
            f_fade = 0;
            b_spring = false;
        }
    }

    /// <summary>
    /// Summer transition: shows BranchB and fades it in, and fades BranchA out after f_summerDelay.
    /// Outside iOS, it ends when BranchB is fully opaque and BranchA fully transparent; on iOS, it
    /// ends when BranchB alone is opaque.
    /// </summary>
    public virtual void Summer()
    {
        tr_treeBranchB.gameObject.SetActive(true);
        if (!b_ios && f_summerDelayLeft <= 0)
        {
            Color colorA = tr_treeBranchA.renderer.material.color;
            colorA.a -= f_value * Time.deltaTime;
            tr_treeBranchA.renderer.material.color = colorA;
        }
        Color colorB = tr_treeBranchB.renderer.material.color;
        colorB.a += f_value * Time.deltaTime;
        tr_treeBranchB.renderer.material.color = colorB;
        if (!b_ios)
        {
            if (tr_treeBranchB.renderer.material.color.a >= 1)
            {
                if (tr_treeBranchA.renderer.material.color.a <= 0)
                {
                    // Summer never advances f_fade, but resetting it here also restarts the
                    // progress of any Winter, Spring or Fall transition still running.
                    f_fade = 0;
                    tr_treeBranchA.renderer.material.SetFloat("_Diff2Diff", 0);
                    tr_treeBranchA.gameObject.SetActive(false);
                    b_summer = false;
                    f_summerDelayLeft = f_summerDelay;
                }
            }
        }
        else if (tr_treeBranchB.renderer.material.color.a >= 1)
        {
            f_fade = 0;
            b_summer = false;
            f_summerDelayLeft = f_summerDelay;
        }
    }

    /// <summary>
    /// Fall transition: moves BranchB's _Diff2Diff from f_fade toward 1 over about five seconds and
    /// leaves alpha unchanged.
    /// </summary>
    public virtual void Fall()
    {
        tr_treeBranchB.renderer.material.SetFloat("_Diff2Diff", f_fade);
        f_fade += (f_value * Time.deltaTime);
        if (f_fade >= 1)
        {
            f_fade = 0;
            b_fall = false;
        }
    }

    /// <summary>
    /// Storm and Blizzard give "Storm"; Sunny, Fog, Rainbow, Rain and Snow give "Wind"; any other
    /// string, null included, gives null.
    /// </summary>
    public virtual string GetWeatherAnim(string as_weather)
    {
        string _namePlayingAnimation = null;
        if (as_weather == "Sunny") 
        {
            _namePlayingAnimation = "Wind";
        }
        else if (as_weather == "Fog") 
        {
            _namePlayingAnimation = "Wind";
        }
        else if (as_weather == "Rainbow") 
        {
            _namePlayingAnimation = "Wind";
        }
        else if (as_weather == "Rain") 
        {
            _namePlayingAnimation = "Wind";
        }
        else if (as_weather == "Snow") 
        {
            _namePlayingAnimation = "Wind";
        }
        else if (as_weather == "Storm") 
        {
            _namePlayingAnimation = "Storm";
        }
        else if (as_weather == "Blizzard") 
        {
            _namePlayingAnimation = "Storm";
        }
        
        return _namePlayingAnimation;
    }
}
