/*
 * One uploaded file. DataRepository lists FilePath for rows whose UploaderId equals a user's
 * UserId, and UserTypeId links the row to tblUserType.
 */
using System;

namespace QuadaVio.DAL
{
    public partial class tblFileUpload
    {
        public long FileUploadId { get; set; }
        public int UploaderId { get; set; }
        public int UserTypeId { get; set; }
        public string FilePath { get; set; }
        public string UploadedBy { get; set; }
        public System.DateTime UploadedDate { get; set; }
    
        public virtual tblUserType tblUserType { get; set; }
    }
}
