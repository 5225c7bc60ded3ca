namespace QuadaVio.DAL
{
    public partial class tblUser
    {
        /// <summary>
        /// UserName holds the sign-in email; UserId is what tblFileUpload.UploaderId points at.
        /// </summary>
        public int UserId { get; set; }
        public string UserName { get; set; }
        public int UserTypeId { get; set; }
    
        public virtual tblUserType tblUserType { get; set; }
    }
}
