using UnityEngine;

public class RateMe : MonoBehaviour
{
    public SpriteRenderer BTSprite;
    public Sprite[] ButtonSpries;
    public SpriteRenderer[] StarSprites;
    public Sprite[] StarButtonSpries;
    public GameObject RateButton;
    public string BundleId;

    int Starval;

    private string email = "feedback@gamestudio.example";
    public string subject = "Tank Wars Feedback";
    private string body = "Please share your valuable feedback and suggestions so that we can improve the game.";
    // Use this for initialization
    void Start()
    {
        BTSprite.sprite = null;
        RateButton.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnStar(GameObject button)
    {

    }

    /// <summary>
    /// The star button's name must be its count from 1 to 5, or parsing throws.
    /// </summary>
    public void OnStarHover(tk2dUIItem button)
    {
        RateButton.SetActive(true);
        Starval = int.Parse(button.name);
        // One or two stars get the feedback sprite. Three or more get the rating sprite, matching
        // OnRate.
        if (Starval <= 2)
        {
            BTSprite.sprite = ButtonSpries[0];
        }
        else
        {
            BTSprite.sprite = ButtonSpries[1];
        }
        // For example, Starval 3 fills indices 0 to 2 and empties the rest.
        for (int i = 0; i < Starval; i++)
        {
            StarSprites[i].sprite = StarButtonSpries[1];
        }

        for (int i = Starval; i < StarSprites.Length; i++)
        {
            StarSprites[i].sprite = StarButtonSpries[0];
        }
       

    }

    public void OnRate()
    {
        // Starval stays 0 until a star is hovered, so rating without one takes the mail branch.
        if (Starval <= 2)
        {
            // Create the subject and body strings using our variables. We call
            // WWW.EscapeURL so that we can have spaces and other characters that
            // will be properly converted into their email escaped equivelants.
            // The subject is escaped into a copy, so repeated calls don't escape it twice.
            string escapedSubject = WWW.EscapeURL(subject);
            // The body is reset before escaping, so repeated calls don't escape it twice.
            body = "Please share your valuable feedback and suggestions so that we can improve the game.";
            body = WWW.EscapeURL(body);
        
            // Open the user's email client. Any iPhone with at least the 3.0 OS
            // should do this right, but they can still just cancel out of it.
            Application.OpenURL("mailto:" + email + "?subject=" + escapedSubject + "&body=" + body);
        }
        else
        {
            Application.OpenURL("market://details?id=com.example.tankwars");
        }
    }

    public void OnDismiss()
    {
        // This throws if no ReviewPanelScript is in the scene.
        FindObjectOfType<ReviewPanelScript>().DeactivatateReviewButtonsFromDialogueBox();
    }
}
