<%@ Page Language="C#" Inherits="LBS_Default" %>
<%@ Register TagPrefix="uc" TagName="Index" Src="~/LBS/UserControls/Index.ascx" %>
<!DOCTYPE html>
<html>
<head><title>Indices</title></head>
<body>
<uc:Index ID="ucIndex" runat="server" />
</body>
</html>
