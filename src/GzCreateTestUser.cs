/*
 * Keeps a test-account counter in PlayerPrefs that can be stepped up or down, where 0 means no
 * test account and yields an empty id string.
 */
using UnityEngine;

public class GzCreateTestUser {

    public static string EMAG_TEST_CREATE_TEST_USER = "EMAG_TEST_CREATE_TEST_USER";

    public static string testUserID = string.Empty;


    static int getTestUserIDOfInt() {
        int id = PlayerPrefs.GetInt(EMAG_TEST_CREATE_TEST_USER, 0);
        return id;
    }

    public static string getTestUserIDOfString() {
        string result = string.Empty;
        int id = getTestUserIDOfInt();
        if (id == 0) {
            result = string.Empty;
        }
        else {
            result = id.ToString();
        }
        Debug.LogError("获取测试账号" + result);
        return result;
    }

    public static void setTestUserIDNext() {
        int id = getTestUserIDOfInt();
        id++;
        // Capped at 30000, so stepping up from 30000 leaves it at 30000.
        if (id > 30000) {
            id = 30000;
        }
        PlayerPrefs.SetInt(EMAG_TEST_CREATE_TEST_USER, id);
        Debug.LogError("设置新的测试账号" + id);
    }

    public static void SetTestUserIDFront() {
        int id = getTestUserIDOfInt();
        id--;
        // Floored at 0; stepping down from 1 stores 0, which getTestUserIDOfString then reports as
        // an empty string.
        if (id <= 0) {
            id = 0;
        }
        PlayerPrefs.SetInt(EMAG_TEST_CREATE_TEST_USER, id);
        Debug.LogError("设置新的测试账号" + id);
    }
}
