/*
 * The API's notification list: each notification has an id and a text body.
 */
using System.Collections.Generic;

namespace JalsaVel.Api.Model.Notification
{
    public class Notification
    {
        public string Id { get; set; }
        public string Body { get; set; }
    }

    public class NotificationResponse
    {
        public List<Notification> Data { get; set; }
    }
}
