/*
 * Draws an OpenFeint test menu for iOS as one scrollable column of controls, each calling a static
 * OpenFeint_iOS method. The controls open dashboard pages, unlock or update an achievement, submit
 * a score, show a notification, and switch or refresh the game feed. Sizes are set for a 320-pixel
 * screen and doubled when the screen is at least 640 pixels wide. Typed text is kept in the string
 * fields between frames, because immediate-mode GUI redraws every control on each OnGUI call. The
 * release version string is shown at the bottom.
 */
using UnityEngine;
using System;

public class OpenFeint_iOS_Wrapper : MonoBehaviour 
{
    private string mAchievementID = "1238372"; // Hello World achievement in OpenFeint_iOSTest app.
    private string mAchievementPercentage = "10";
    private Vector2 scrollPosition = new Vector2(); // OpenFeint scroll bar
    private string mLeaderboardID = "191863"; // Blaster Battle leaderboard in OpenFeint_iOSTest app.
    private string mHighscore = "100";
   
    void OnGUI()
    {
        // New - implicitly notify player that content is scrollable.
        // See more below.
        float buttonHeight = 40;
        float buttonWidth = 280;
        // Each row moves down by the button height plus 10 pixels: 50 at base size, or 100 when
        // doubled.
        float ySpacing = 10 + buttonHeight;
        float yPos = 30;

        Rect scrollViewPosition = new Rect(0, 0, 320, 400);
        float scrollViewWidth = 320;
        // The content is 580 tall inside a 400-tall view, doubled alike, so the last rows are
        // reached by scrolling; scrollPosition is stored so the offset lasts between frames.
        float scrollViewHeight = 580;

        // All sizes are doubled together, so rows, spacing and the scroll view keep their
        // proportions on wider screens.
        if(Screen.width>=640)
        {
            buttonWidth *= 2;
            buttonHeight *= 2;
            ySpacing *= 2;
            yPos *= 2;
            scrollViewPosition.width *= 2;
            scrollViewPosition.height *= 2;
            scrollViewWidth *= 2;
            scrollViewHeight *= 2;
        }       

        // Centres the column in the scroll view: a 320-wide view gives (320 - 280) / 2 = 20, and a
        // 640-wide view gives (640 - 560) / 2 = 40.
        float leftPos = (scrollViewWidth - buttonWidth) / 2;

        // Replaced native iOS scrolling with Unity3D one
        scrollPosition = GUI.BeginScrollView(scrollViewPosition, scrollPosition, new Rect(0, 0, scrollViewWidth, scrollViewHeight));

        // Dashboard
        if(GUI.Button(new Rect(leftPos, yPos, buttonWidth, buttonHeight), "Dashboard"))
        {
            OpenFeint_iOS.LaunchDashboard();
        }

        yPos += ySpacing;

        // Leaderboards
        if(GUI.Button(new Rect(leftPos, yPos, buttonWidth, buttonHeight), "Leaderboards"))
        {
            OpenFeint_iOS.LaunchDashboard(OpenFeint_iOS.eDashboardPage.Leaderboards);
        }

        yPos += ySpacing;

        // Achievements
        if(GUI.Button(new Rect(leftPos, yPos, buttonWidth, buttonHeight), "Achievements"))
        {
            OpenFeint_iOS.LaunchDashboard(OpenFeint_iOS.eDashboardPage.Achievements);
        }

        yPos += ySpacing;

        // Achievement Unlocking
        String inputAchievementID = GUI.TextField(new Rect(leftPos, yPos, buttonWidth/2-5, buttonHeight), mAchievementID);
        // GUI.TextField returns the edited text each frame, and writing it back is what keeps
        // typing from being lost on the next draw.
        if (inputAchievementID != mAchievementID)
        {
            mAchievementID = inputAchievementID;
        }
        if(GUI.Button(new Rect(leftPos+buttonWidth/2+5, yPos, buttonWidth/2-10, buttonHeight), "Unlock Achievement"))
        {
            OpenFeint_iOS.UnlockAchievement(inputAchievementID);
        }

        yPos += ySpacing;

        // Achievement Updating
        String inputAchievementPercentage = GUI.TextField(new Rect(leftPos, yPos, buttonWidth/2-5, buttonHeight), mAchievementPercentage);
        if(inputAchievementPercentage != mAchievementPercentage)
        {
            mAchievementPercentage = inputAchievementPercentage;
        }
        if(GUI.Button(new Rect(leftPos+buttonWidth/2+5, yPos, buttonWidth/2-10, buttonHeight), "Update Achievement"))
        {
            // Uses the ID from the unlock row above; a percentage that is not an integer sends nothing.
            int percentage;
            if(int.TryParse(inputAchievementPercentage, out percentage))
            {
                OpenFeint_iOS.UpdateAchievement(inputAchievementID, percentage, true);
            }
        }

        yPos += ySpacing;

        // Score Submitting
        String inputLeaderboardID = GUI.TextField(new Rect(leftPos,  yPos, buttonWidth/3-5, buttonHeight), mLeaderboardID);
        if (inputLeaderboardID != mLeaderboardID)
        {
            mLeaderboardID = inputLeaderboardID;
        }
        String inputHighscore = GUI.TextField(new Rect(leftPos+buttonWidth/3, yPos, buttonWidth/3-5, buttonHeight), mHighscore);
        if (mHighscore != inputHighscore)
        {
            mHighscore = inputHighscore;
        }
        if(GUI.Button(new Rect(leftPos+buttonWidth/3*2+10, yPos, buttonWidth/3-5, buttonHeight), "Submit High Score"))
        {
            // Submits the stored field values, which match the typed input after the updates
            // above; a score that is not an integer sends nothing.
            int score;
            if(int.TryParse(mHighscore, out score))
            {
                OpenFeint_iOS.SubmitHighScore(score, mLeaderboardID);
            }
        }

        yPos += ySpacing;

        // In-game notification of an unlocked achievement or new highscore
        if(GUI.Button(new Rect(leftPos, yPos, buttonWidth, buttonHeight), "In-game Notification"))
        {
            OpenFeint_iOS.InGameNotification("notification");
        }

        yPos += ySpacing;

        // Switch Game Feed
        if(GUI.Button(new Rect(leftPos, yPos, buttonWidth, buttonHeight), "Switch Game Feed"))
        {
            OpenFeint_iOS.SwitchGameFeed();
        }

        yPos += ySpacing;

        // Refresh Game Feed
        if(GUI.Button(new Rect(leftPos, yPos, buttonWidth, buttonHeight), "Refresh Game Feed"))
        {
            OpenFeint_iOS.RefreshGameFeed();
        }

        yPos += ySpacing;

        // Switch Customize Game Feed
        if(GUI.Button(new Rect(leftPos, yPos, buttonWidth, buttonHeight), "Switch Customize Game Feed"))
        {
            OpenFeint_iOS.SwitchCustomizeGameFeed();
        }
        yPos += ySpacing;

        // Version Numbers
        GUI.Label(new Rect(leftPos, yPos, buttonWidth, buttonHeight), OpenFeint_iOS.releaseVersionString);

        // End scrollable area
        GUI.EndScrollView();
    }
}
