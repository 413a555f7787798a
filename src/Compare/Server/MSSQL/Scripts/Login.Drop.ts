##remark Drop login <%~name%>
DROP LOGIN [<%~name%>]
