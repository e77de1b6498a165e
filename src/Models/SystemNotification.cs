/*
 * One item in the Data list from notifications/0; the polling job reads only Id, Title,
 * Description and Url.
 */
namespace Seldatro.Models
{
    public class SystemNotification
    {
        public int Id      { get; set; }
        public string Title      { get; set; }
        public string Description      { get; set; }
        public string Url      { get; set; }
        public string Notify_at   { get; set;}
        public string Expire_at   { get; set; }
    }
}
