/* Stand-in for the Game Center natives that src/GameCenter.cs imports from "__Internal": each
 * function logs its call; IsLogin answers whether AuthenticateLocalUser ran. Built by
 * stubs/Stubs.csproj into lib__Internal.so beside the game's assembly. */
#include <stdio.h>

static int logged_in = 0;

static void say(const char *text) { printf("log: GameCenter %s\n", text); fflush(stdout); }

void AuthenticateLocalUser(void) { logged_in = 1; say("AuthenticateLocalUser"); }

void SubmitScore(float score, const char *name) { printf("log: GameCenter SubmitScore %.0f %s\n", score, name); fflush(stdout); }

void reportAchievementIdentifier(float percent, const char *id) { printf("log: GameCenter reportAchievementIdentifier %.0f %s\n", percent, id); fflush(stdout); }

void showGameCenter(void) { say("showGameCenter"); }

void showLeaderboard(void) { say("showLeaderboard"); }

void showAchievements(void) { say("showAchievements"); }

void showBanner(const char *title, const char *message) { printf("log: GameCenter showBanner %s: %s\n", title, message); fflush(stdout); }

void resetAchievements(void) { say("resetAchievements"); }

int IsLogin(void) { return logged_in; }
