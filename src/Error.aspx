<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><title>Error</title></head>
<body>
    <h1>Error</h1>
    <p>Your request could not be served. Please sign in again.</p>
</body>
</html>
