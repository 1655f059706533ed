/*
 * Builds typed requests that log named events to the GameSparks backend, in pairs for most events.
 * One class sends a plain "LogEventRequest" and its twin sends a "LogChallengeEventRequest" that
 * can also carry a challenge instance id. Only eventEnterCoupon has the challenge form alone. Each
 * constructor passes the request type name to the base and stores the fixed "eventKey" in the
 * inherited request data. Chained setters then add attributes to that same data object and return
 * the instance. BuildResponse turns the raw reply into the matching LogEventResponse or
 * LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
      //---------------------------------------------------------------
      //--------------------------- REQUESTS --------------------------
      //---------------------------------------------------------------


            public class LogChallengeEventRequest_eventEnterCoupon : GSTypedRequest<LogChallengeEventRequest_eventEnterCoupon, LogChallengeEventResponse>
            {
                /// <summary>
                /// The type name given to the base picks the challenge form of event logging. The
                /// "eventKey" string added here picks which event is logged, so each class is bound
                /// to exactly one event.
                /// </summary>
                public LogChallengeEventRequest_eventEnterCoupon() :
                        base("LogChallengeEventRequest")
                {
                  request.AddString("eventKey", "eventEnterCoupon");

                }

                /// <summary>
                /// Wraps the reply in the response type named as the second generic argument of the
                /// base. It casts the GSObject to GSData for the response constructor.
                /// </summary>
                protected override GSTypedResponse BuildResponse(GSObject response)
                {
                    return new LogChallengeEventResponse((GSData)response);
                }

                /// <summary>
                /// Adds the id under "challengeInstanceId", the only attribute the challenge forms
                /// send that the plain forms never do. It returns this so it can be chained with
                /// the event's own setters in any order.
                /// </summary>
                public LogChallengeEventRequest_eventEnterCoupon SetChallengeInstanceId(string challengeInstanceId)
                {
                    request.AddString("challengeInstanceId", challengeInstanceId);
                    return this;
                }

                /// <summary>
                /// Stored under the key "couponNo" as a string. Changing that key string changes
                /// the attribute the event sends, while renaming the method does not.
                /// </summary>
                public LogChallengeEventRequest_eventEnterCoupon Set_couponNo( string value )
                {
                    request.AddString("couponNo", value);
                    return this;
                }
            }    


        
            /// <summary>
            /// Plain form of lootDrop: the request type name is "LogEventRequest" and it carries no
            /// challenge id.
            /// </summary>
            public class LogEventRequest_lootDrop : GSTypedRequest<LogEventRequest_lootDrop, LogEventResponse>
            {
                public LogEventRequest_lootDrop() :
                        base("LogEventRequest")
                {
                  request.AddString("eventKey", "lootDrop");

                }

                protected override GSTypedResponse BuildResponse(GSObject response)
                {
                    return new LogEventResponse((GSData)response);
                }


                /// <summary>
                /// The only setters in this document that send a number are this one and its
                /// challenge twin. They use AddNumber with a long, so a value such as 250 goes out
                /// as a number, not as the text "250".
                /// </summary>
                public LogEventRequest_lootDrop Set_amount( long value )
                {
                    request.AddNumber("amount", value);
                    return this;
                }
            }    



            /// <summary>
            /// Challenge form of lootDrop, sending the same "amount" attribute plus an optional
            /// challengeInstanceId.
            /// </summary>
            public class LogChallengeEventRequest_lootDrop : GSTypedRequest<LogChallengeEventRequest_lootDrop, LogChallengeEventResponse>
            {
                public LogChallengeEventRequest_lootDrop() :
                        base("LogChallengeEventRequest")
                {
                  request.AddString("eventKey", "lootDrop");

                }

                protected override GSTypedResponse BuildResponse(GSObject response)
                {
                    return new LogChallengeEventResponse((GSData)response);
                }

                public LogChallengeEventRequest_lootDrop SetChallengeInstanceId(string challengeInstanceId)
                {
                    request.AddString("challengeInstanceId", challengeInstanceId);
                    return this;
                }

                /// <summary>
                /// Same numeric "amount" attribute as the plain lootDrop request.
                /// </summary>
                public LogChallengeEventRequest_lootDrop Set_amount( long value )
                {
                    request.AddNumber("amount", value);
                    return this;
                }
            }    


        
            /// <summary>
            /// Plain form of setNickName, whose single attribute is the nickname text.
            /// </summary>
            public class LogEventRequest_setNickName : GSTypedRequest<LogEventRequest_setNickName, LogEventResponse>
            {
                public LogEventRequest_setNickName() :
                        base("LogEventRequest")
                {
                  request.AddString("eventKey", "setNickName");

                }

                protected override GSTypedResponse BuildResponse(GSObject response)
                {
                    return new LogEventResponse((GSData)response);
                }


                /// <summary>
                /// The nickname is added unchanged under "nickName"; no length or content check
                /// happens here.
                /// </summary>
                public LogEventRequest_setNickName Set_nickName( string value )
                {
                    request.AddString("nickName", value);
                    return this;
                }
            }    



            /// <summary>
            /// Challenge form of setNickName.
            /// </summary>
            public class LogChallengeEventRequest_setNickName : GSTypedRequest<LogChallengeEventRequest_setNickName, LogChallengeEventResponse>
            {
                public LogChallengeEventRequest_setNickName() :
                        base("LogChallengeEventRequest")
                {
                  request.AddString("eventKey", "setNickName");

                }

                protected override GSTypedResponse BuildResponse(GSObject response)
                {
                    return new LogChallengeEventResponse((GSData)response);
                }

                public LogChallengeEventRequest_setNickName SetChallengeInstanceId(string challengeInstanceId)
                {
                    request.AddString("challengeInstanceId", challengeInstanceId);
                    return this;
                }

                public LogChallengeEventRequest_setNickName Set_nickName( string value )
                {
                    request.AddString("nickName", value);
                    return this;
                }
            }    


        
            /// <summary>
            /// Plain form of showRanking, which sends a date as three separate attributes.
            /// </summary>
            public class LogEventRequest_showRanking : GSTypedRequest<LogEventRequest_showRanking, LogEventResponse>
            {
                public LogEventRequest_showRanking() :
                        base("LogEventRequest")
                {
                  request.AddString("eventKey", "showRanking");

                }

                protected override GSTypedResponse BuildResponse(GSObject response)
                {
                    return new LogEventResponse((GSData)response);
                }


                /// <summary>
                /// Year, month and day are each sent as strings under their own keys. A caller
                /// wanting a particular date sets all three, for example "2", "11" and "30" style
                /// text values; nothing here checks that they form a real date.
                /// </summary>
                public LogEventRequest_showRanking Set_year( string value )
                {
                    request.AddString("year", value);
                    return this;
                }

                public LogEventRequest_showRanking Set_month( string value )
                {
                    request.AddString("month", value);
                    return this;
                }

                public LogEventRequest_showRanking Set_day( string value )
                {
                    request.AddString("day", value);
                    return this;
                }
            }    



            /// <summary>
            /// Challenge form of showRanking, with the same three string date attributes.
            /// </summary>
            public class LogChallengeEventRequest_showRanking : GSTypedRequest<LogChallengeEventRequest_showRanking, LogChallengeEventResponse>
            {
                public LogChallengeEventRequest_showRanking() :
                        base("LogChallengeEventRequest")
                {
                  request.AddString("eventKey", "showRanking");

                }

                protected override GSTypedResponse BuildResponse(GSObject response)
                {
                    return new LogChallengeEventResponse((GSData)response);
                }

                public LogChallengeEventRequest_showRanking SetChallengeInstanceId(string challengeInstanceId)
                {
                    request.AddString("challengeInstanceId", challengeInstanceId);
                    return this;
                }

                /// <summary>
                /// Each setter adds one key; a setter that is never called leaves its key out of
                /// the request.
                /// </summary>
                public LogChallengeEventRequest_showRanking Set_year( string value )
                {
                    request.AddString("year", value);
                    return this;
                }

                public LogChallengeEventRequest_showRanking Set_month( string value )
                {
                    request.AddString("month", value);
                    return this;
                }

                public LogChallengeEventRequest_showRanking Set_day( string value )
                {
                    request.AddString("day", value);
                    return this;
                }
            }    


        
            /// <summary>
            /// Plain form of startGame, which describes one character and up to four weapon slots.
            /// </summary>
            public class LogEventRequest_startGame : GSTypedRequest<LogEventRequest_startGame, LogEventResponse>
            {
                public LogEventRequest_startGame() :
                        base("LogEventRequest")
                {
                  request.AddString("eventKey", "startGame");

                }

                protected override GSTypedResponse BuildResponse(GSObject response)
                {
                    return new LogEventResponse((GSData)response);
                }


                /// <summary>
                /// Character and weapon choices are all sent as strings.
                /// </summary>
                public LogEventRequest_startGame Set_useCharacter( string value )
                {
                    request.AddString("useCharacter", value);
                    return this;
                }

                /// <summary>
                /// The four weapon setters differ only in the key suffix 1 to 4. Each slot is an
                /// independent attribute, so slots can be left unset.
                /// </summary>
                public LogEventRequest_startGame Set_useWeapon1( string value )
                {
                    request.AddString("useWeapon1", value);
                    return this;
                }

                public LogEventRequest_startGame Set_useWeapon2( string value )
                {
                    request.AddString("useWeapon2", value);
                    return this;
                }

                public LogEventRequest_startGame Set_useWeapon3( string value )
                {
                    request.AddString("useWeapon3", value);
                    return this;
                }

                public LogEventRequest_startGame Set_useWeapon4( string value )
                {
                    request.AddString("useWeapon4", value);
                    return this;
                }
            }    



            /// <summary>
            /// Challenge form of startGame, with the same character and weapon attributes.
            /// </summary>
            public class LogChallengeEventRequest_startGame : GSTypedRequest<LogChallengeEventRequest_startGame, LogChallengeEventResponse>
            {
                public LogChallengeEventRequest_startGame() :
                        base("LogChallengeEventRequest")
                {
                  request.AddString("eventKey", "startGame");

                }

                protected override GSTypedResponse BuildResponse(GSObject response)
                {
                    return new LogChallengeEventResponse((GSData)response);
                }

                public LogChallengeEventRequest_startGame SetChallengeInstanceId(string challengeInstanceId)
                {
                    request.AddString("challengeInstanceId", challengeInstanceId);
                    return this;
                }

                public LogChallengeEventRequest_startGame Set_useCharacter( string value )
                {
                    request.AddString("useCharacter", value);
                    return this;
                }

                public LogChallengeEventRequest_startGame Set_useWeapon1( string value )
                {
                    request.AddString("useWeapon1", value);
                    return this;
                }

                public LogChallengeEventRequest_startGame Set_useWeapon2( string value )
                {
                    request.AddString("useWeapon2", value);
                    return this;
                }

                public LogChallengeEventRequest_startGame Set_useWeapon3( string value )
                {
                    request.AddString("useWeapon3", value);
                    return this;
                }

                public LogChallengeEventRequest_startGame Set_useWeapon4( string value )
                {
                    request.AddString("useWeapon4", value);
                    return this;
                }
            }    


        
            /// <summary>
            /// Plain form of the NHWsaveData event, carrying one "totalKill" attribute.
            /// </summary>
            public class LogEventRequest_NHWsaveData : GSTypedRequest<LogEventRequest_NHWsaveData, LogEventResponse>
            {
                public LogEventRequest_NHWsaveData() :
                        base("LogEventRequest")
                {
                  request.AddString("eventKey", "NHWsaveData");

                }

                protected override GSTypedResponse BuildResponse(GSObject response)
                {
                    return new LogEventResponse((GSData)response);
                }


                /// <summary>
                /// totalKill is added with AddString, so a count must be passed as text, for
                /// example "42". Unlike "amount", it is not sent as a number.
                /// </summary>
                public LogEventRequest_NHWsaveData Set_totalKill( string value )
                {
                    request.AddString("totalKill", value);
                    return this;
                }
            }    



            /// <summary>
            /// Challenge form of NHWsaveData.
            /// </summary>
            public class LogChallengeEventRequest_NHWsaveData : GSTypedRequest<LogChallengeEventRequest_NHWsaveData, LogChallengeEventResponse>
            {
                public LogChallengeEventRequest_NHWsaveData() :
                        base("LogChallengeEventRequest")
                {
                  request.AddString("eventKey", "NHWsaveData");

                }

                protected override GSTypedResponse BuildResponse(GSObject response)
                {
                    return new LogChallengeEventResponse((GSData)response);
                }

                public LogChallengeEventRequest_NHWsaveData SetChallengeInstanceId(string challengeInstanceId)
                {
                    request.AddString("challengeInstanceId", challengeInstanceId);
                    return this;
                }

                public LogChallengeEventRequest_NHWsaveData Set_totalKill( string value )
                {
                    request.AddString("totalKill", value);
                    return this;
                }
            }    


        
            /// <summary>
            /// Plain form of vGoodsList. It has no setters, so the request carries only the
            /// "eventKey" added by the constructor.
            /// </summary>
            public class LogEventRequest_vGoodsList : GSTypedRequest<LogEventRequest_vGoodsList, LogEventResponse>
            {
                public LogEventRequest_vGoodsList() :
                        base("LogEventRequest")
                {
                  request.AddString("eventKey", "vGoodsList");

                }

                protected override GSTypedResponse BuildResponse(GSObject response)
                {
                    return new LogEventResponse((GSData)response);
                }


            }    



            /// <summary>
            /// Challenge form of vGoodsList. Its only optional attribute is the challenge instance
            /// id.
            /// </summary>
            public class LogChallengeEventRequest_vGoodsList : GSTypedRequest<LogChallengeEventRequest_vGoodsList, LogChallengeEventResponse>
            {
                public LogChallengeEventRequest_vGoodsList() :
                        base("LogChallengeEventRequest")
                {
                  request.AddString("eventKey", "vGoodsList");

                }

                protected override GSTypedResponse BuildResponse(GSObject response)
                {
                    return new LogChallengeEventResponse((GSData)response);
                }

                public LogChallengeEventRequest_vGoodsList SetChallengeInstanceId(string challengeInstanceId)
                {
                    request.AddString("challengeInstanceId", challengeInstanceId);
                    return this;
                }

            }    

}
