using System;
using System.Collections.Generic;
using UnityEngine;

/**
 Represents the received message delivered from a loaded web page.

 This class can be used to quickly check the information of a custom url scheme which is fired from a loaded page.
 Actually, an instance of UniWebViewMessage is delivered to your action method as a param when a custom url scheme found.
 */

public struct UniWebViewMessage {

    /**
     Cretes an instance of UniWebViewMessage with the raw message string.
     
     - parameter rawMessage: The raw string of custom url scheme. The raw string will be parsed into scheme, path and all args.

     - returns: An instance of UniWebViewMessage.
     */

    public UniWebViewMessage(string rawMessage) : this() {
        this.rawMessage = rawMessage;                
        string[] parts = rawMessage.Split(new string[] { "://" }, StringSplitOptions.None);        

        if (parts.Length >= 2)
        {
            scheme = parts[0];

            // Scheme, path and args keep their default null unless the split finds a "://".
            string otherPart = string.Empty;
            for (int i = 1; i < parts.Length; i++)
            {
                otherPart += (i > 1 ? "://" : "") + parts[i];
            }
            // Only the text between the first and second "?" is read as arguments; anything after
            // a second "?" is dropped.
            string[] pathArgs = otherPart.Split("?"[0]);
            path = pathArgs [0];          

            args = new Dictionary<string, string>();                
            if (pathArgs.Length > 1)
            {
                string[] argPairs = pathArgs[1].Split("&"[0]);
                foreach (var argPair in argPairs)
                {
                    // Pairs without "=" are skipped, a repeated key keeps its last value, and only
                    // the value is unescaped; "k=a=b" stores "a".
                    string[] pair = argPair.Split("="[0]);
                    if (pair.Length > 1)
                    {
                        args[pair[0]] = WWW.UnEscapeURL(pair[1]);                        
                    }
                }
            }
        }
        else
        {
            Debug.LogError("Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage);
        }
    }

    /** 
     The raw string of received custom url scheme.
     */
    public string rawMessage { get; private set; }

    /** 
     The "scheme" part of a uni message.

     In detail, the raw message string is split by "://". The first part is treated as "scheme" and second part is "path".
     */
    public string scheme { get; private set; }

    /**
     The "path" part of a uni message.
     */
    public string path { get; private set; }

    /**
     The arguments of a uni message.

     In detail, the last part of path is split by "?" into key-value pairs.

     */
    public Dictionary<string, string> args { get; private set; }

}
