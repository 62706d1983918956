/*
 * Shows the startup splash: fades the screen in, shows three logos in turn, then fades out and
 * loads Scene02Menu. The coroutines are started by name and chain through nextLogo, with
 * currentLogoNum counting the logos that have finished.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Script_Splash : MonoBehaviour {
    [Header("Logo")]
    public Image logoImage;
    public TweenAlpha logoTweenAlpha;
    
    [Header("Sprites")]
    public Sprite logo2;
    public Sprite logo3;
    
    [Header("Fader")]
    public TweenAlpha faderTweenAlpha;
    
    /// <summary>
    /// Starts at 1 for the sprite already on logoImage; at 3, nextLogo starts the fade-out instead
    /// of another logo.
    /// </summary>
    private int currentLogoNum;

    void Start ()
    {
        currentLogoNum = 1;
        StartCoroutine("fadeIn");
    }

    IEnumerator showLogo()
    {
        logoTweenAlpha.PlayForward();
        // The 3 s hold counts from the start of the fade-in, so the tween's own duration is part
        // of it.
        yield return new WaitForSeconds(3f);
        logoTweenAlpha.PlayReverse();
        

        yield return new WaitForSeconds(logoTweenAlpha.duration);
        nextLogo();
    }

    void nextLogo()
    {
        if(currentLogoNum == 1)
        {
            logoImage.sprite = logo2;    
            StartCoroutine("showLogo");
        }
        else if(currentLogoNum == 2)
        {
            logoImage.sprite = logo3;
            StartCoroutine("showLogo");
        }
        else if(currentLogoNum == 3)
        {
            StartCoroutine("fadeOut");
        }
        
        currentLogoNum++;
    }
    
    IEnumerator fadeIn()
    {
        faderTweenAlpha.PlayForward();
        yield return new WaitForSeconds(faderTweenAlpha.duration);
        
        StartCoroutine("showLogo");
    }
    
    IEnumerator fadeOut()
    {
        faderTweenAlpha.PlayReverse();
        yield return new WaitForSeconds(faderTweenAlpha.duration);
        
        SceneManager.LoadScene("Scene02Menu");
    }

}
