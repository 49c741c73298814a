/*
 * Carries a username and password pair; the one-argument constructor sets only username, leaving
 * password null.
 */
using UnityEngine;

public class AccountDto {
    public string username;
    public string password;

    public AccountDto(string account,string authCode) {
        this.username = account;
        this.password = authCode;
    }

    /// <summary>
    /// 注册
    /// </summary>
    /// <param name="account"></param>
    public AccountDto(string account) {
        this.username = account;
    }
}
