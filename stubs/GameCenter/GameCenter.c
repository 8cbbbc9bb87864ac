/* Stand-in for the Game Center natives that src/GameCenter.cs imports from "__Internal": each
 * function logs its call; IsLogin answers whether AuthenticateLocalUser ran, which calls back
 * AuthenticationChanged_player_authenticated on the object GameCenter through the UnitySendMessage
 * that the engine stand-in registers. Built by stubs/Stubs.csproj into lib__Internal.so beside the
 * game's assembly. */
#include <stdio.h>

static int logged_in = 0;

static void say(const char *text) { printf("log: GameCenter %s\n", text); fflush(stdout); }

static void (*unity_send_message)(const char *, const char *, const char *);

void RegisterUnitySendMessage(void (*send)(const char *, const char *, const char *)) { unity_send_message = send; }

void AuthenticateLocalUser(void)
{
    logged_in = 1;
    say("AuthenticateLocalUser");
    if (unity_send_message) unity_send_message("GameCenter", "AuthenticationChanged_player_authenticated", "");
}

void SubmitScore(float score, const char *name) { printf("log: GameCenter SubmitScore %.0f %s\n", score, name); fflush(stdout); }

void reportAchievementIdentifier(float percent, const char *id) { printf("log: GameCenter reportAchievementIdentifier %.0f %s\n", percent, id); fflush(stdout); }

void showGameCenter(void) { say("showGameCenter"); }

void showLeaderboard(void) { say("showLeaderboard"); }

void showAchievements(void) { say("showAchievements"); }

void showBanner(const char *title, const char *message) { printf("log: GameCenter showBanner %s: %s\n", title, message); fflush(stdout); }

void resetAchievements(void) { say("resetAchievements"); }

int IsLogin(void) { return logged_in; }
